namespace SnagitCommonDotNet.FeatureSwitch
{
    using Utilities;

    /// <summary>
    /// Controls the state of different switched features
    /// </summary>
    public enum SwitchedFeature
    {
        /// <summary>
        /// Whether or not to use Direct2D WARP (software rendering) instead of hardware
        /// </summary>
        [FeatureSwitch(Name = "Direct2D11WARP", RestartRequired = true, HelpText = "Use software rendering (Windows Advanced Rasterization Platform or WARP)")]
        FEATURE_D2D11_WARP,

        /// <summary>
        /// Whether or not to display the Debug menu seen in both applications
        /// </summary>
        [FeatureSwitch(Name = "DebugMenu", RestartRequired = true, HelpText = "Display the Debug menu (for both Snagit Capture and Snagit Editor)")]
        FEATURE_DEBUG_MENU,

        /// <summary>
        /// Whether or not to display tool tips in the Combine Images dialog when hovering over a template
        /// </summary>
        [FeatureSwitch(Name = "ShowTemplatePathInToolTip", HelpText = "When switched ON, provides a tool tip in the combine dialog showing the path of the template being hovered")]
        SHOW_TEMPLATE_PATH_IN_TOOL_TIP,

        /// <summary>
        /// Enables / disables the prototype edition of tooltips 
        /// </summary>
        [FeatureSwitch(Name = "TooltipPopup", RestartRequired = true, HelpText = "Enables new, enhanced tool tooltips")]
        TOOLTIP_POPUP
    }
}
