using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>XML settings files in the version's user settings folder, read from an older version's folder when the current one has none.</summary>
    public class SettingsSerializer<T> : ISettingsSerializer<T>
    {
        private readonly ISnagitPaths _snagitPaths;

        public SettingsSerializer(ISnagitPaths snagitPaths)
        {
            _snagitPaths = snagitPaths;
        }

        public T MigrateAndDeserialize(string fileName)
        {
            var path = Path.Combine(_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName);
            var source = File.Exists(path)
                ? path
                : _snagitPaths.OldSettingsDirectories.Select(x => Path.Combine(x, fileName)).FirstOrDefault(File.Exists);
            if (source == null)
            {
                return default(T);
            }

            try
            {
                using (var stream = File.OpenRead(source))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(PreventXXEUtils.CreatePreventXXEXmlReaderFromStream(stream));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                return default(T);
            }
        }

        public void Serialize(string fileName, T settings)
        {
            var path = Path.Combine(_snagitPaths.UserSettingsDirectoryMajorSpecific, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, settings);
            }
        }
    }
}
