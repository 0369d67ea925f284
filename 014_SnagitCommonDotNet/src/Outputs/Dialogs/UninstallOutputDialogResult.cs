namespace SnagitCommonDotNet.Outputs.Dialogs
{
    public enum UninstallOutputDialogResult
    {
        /// <summary>
        ///     Do not uninstall the output, cancel out of the operation.
        /// </summary>
        Cancel,

        /// <summary>
        ///     Uninstall the output but do not restart Snagit.
        /// </summary>
        Uninstall,

        /// <summary>
        ///     Uninstall the output then restart Snagit.
        /// </summary>
        UninstallAndRestart
    }
}
