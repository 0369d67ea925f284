namespace SnagitCommonDotNet.EffectVms
{
    using System.Windows.Input;

    /// <summary>
    /// Provides a command to preview an effect.
    /// </summary>
    public interface IEffectPreviewer
    {
        /// <summary>
        /// Gets the preview effect command.
        /// </summary>
        ICommand PreviewEffectCommand { get; }
    }
}
