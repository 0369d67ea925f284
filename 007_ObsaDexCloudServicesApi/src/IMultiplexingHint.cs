namespace ObsaDex.CloudServices.Api
{
    public interface IMultiplexingHint
    {
        /// <summary>
        /// Get the name of the multiplexing hint header.
        /// </summary>
        string GetName();

        /// <summary>
        /// Get the value of the multiplexing hint header.
        /// </summary>
        string GetValue();
    }
}
