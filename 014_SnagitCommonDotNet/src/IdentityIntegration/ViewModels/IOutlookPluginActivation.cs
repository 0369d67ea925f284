namespace IdentityIntegration.ViewModels
{
    /// <summary>
    /// Creates a function that is called from the IdentityIntegration
    /// </summary>
    public delegate void ShowDialogFunction();

    /// <summary>
    /// Creates a function that is called from the identitys integration
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="contents">The contents.</param>
    public delegate void WriteAllTextFunction(string path, string contents);
}
