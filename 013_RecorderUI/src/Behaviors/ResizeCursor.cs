namespace RecorderUI.Behaviors
{
    /// <summary>
    /// The cursor that <see cref="ResizeElementLogic"/> asks for; <see cref="ResizeElementBehavior"/> shows the matching WPF cursor.
    /// </summary>
    public enum ResizeCursor
    {
        None,
        SizeWE,
        SizeNS,
        SizeAll,
        SizeNWSE,
        SizeNESW
    }
}
