using System.IO;
using Newtonsoft.Json;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface ISerializer<T>
    {
        T Deserialize(string path);

        bool Serialize(string path, bool indent, T value);
    }

    /// <summary>Reads and writes one JSON file; IO errors reach the caller, which decides what to swallow.</summary>
    public class SerializerWrapper<T> : ISerializer<T>
    {
        public T Deserialize(string path)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }

        public bool Serialize(string path, bool indent, T value)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(value, indent ? Formatting.Indented : Formatting.None));
            return true;
        }
    }
}
