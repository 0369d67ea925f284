/*
 * Keeps one preferences object loaded from an XML file, falling back to defaults when the file is
 * missing or unreadable, and writes it back on request.
 */
using System.IO;
using System.Xml.Serialization;

namespace OutputUtils
{
    public class PreferencesManager<T> : IPreferencesManager<T> where T : class, new()
    {
        private readonly string _xmlPath;

        public PreferencesManager(string xmlPath)
        {
            _xmlPath = xmlPath;
            Preferences = Read();
        }

        public T Preferences { get; private set; }

        public bool Write()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_xmlPath));
                using (var stream = File.Create(_xmlPath))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, Preferences);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void ResetPreferences()
        {
            Preferences = new T();
        }

        private T Read()
        {
            try
            {
                using (var stream = File.OpenRead(_xmlPath))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream) ?? new T();
                }
            }
            catch
            {
                return new T();
            }
        }
    }
}
