/*
 * Identifies which screen's headline, body and image IContentProvider.GetContent returns.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum ContentType
    {
        Welcome,

        ContinueTrial,

        EnterKey,

        Registration,

        Expired,

        TrialEnded,
    }
}
