/*
 * Stores the resource collection as a JSON file through an injected file abstraction. Reading
 * returns null when the file is absent or cannot be read or parsed. Writing ignores a null
 * collection and swallows failures, so callers never see exceptions from either method.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SystemInterface.IO;

namespace DynamicResources
{
    public class JsonResourceRepository : IResourceRepository
    {
        private readonly string _filePath;
        private readonly IFile _file;

        public JsonResourceRepository(IFile file, string filePath)
        {
            _filePath = filePath;
            _file = file;
        }

        public ResourceCollection ReadResources()
        {
            if (_file.Exists(_filePath))
            {
                try
                {
                    var content = _file.ReadAllText(_filePath);
                    return JsonConvert.DeserializeObject<ResourceCollection>(content);
                }
                catch { }
            }
            return null;
        }

        public void WriteResources(ResourceCollection resources)
        {
            if (resources != null)
            {
                try
                {
                    // Writes camelCase, indented JSON, and Newtonsoft matches property names
                    // case-insensitively by default, so ReadResources still maps the file back
                    // onto the fields.
                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver(),
                        Formatting = Formatting.Indented,
                    };
                    var newContent = JsonConvert.SerializeObject(resources, serializerSettings);
                    _file.WriteAllText(_filePath, newContent);
                }
                catch { }
            }
        }
    }
}
