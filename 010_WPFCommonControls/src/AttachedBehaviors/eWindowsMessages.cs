namespace WPFCommonControls.AttachedBehaviors
{
    internal enum eWindowsMessages
    {
        GETMINMAXINFO = 0x0024
    }
}
