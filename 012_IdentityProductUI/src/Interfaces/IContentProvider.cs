namespace Identity.Product.UI.Interfaces
{
    using System;

    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);

        Uri GetHelpLink(AssistanceType linkType);

        Uri GetSignInLink(bool isTrial);

        Uri GetSignOutLink();

        // local redirect prompting the user to continue
        // the sign-in process in their web browser
        Uri GetRedirectLink();

        // local redirect prompting the user to continue
        // the sign-out process in their web browser
        Uri GetSignOutRedirectLink();

        Uri GetUpgradeCenterLink();

        Uri GetPreviousVersionDownloadLink();
    }
}
