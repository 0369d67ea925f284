/*
 * Covariant contract exposing a preferences object, with methods to write or reset it.
 */
namespace OutputUtils
{
    public interface IPreferencesManager<out T> where T : class, new()
    {
        T Preferences { get; }

        bool Write();

        void ResetPreferences();
    }
}
