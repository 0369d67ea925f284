using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Reads enums by name like StringEnumConverter, and gives the default value for a name or number it doesn't know.</summary>
    public class TolerantStringEnumConverter : StringEnumConverter
    {
        private readonly object _defaultValue;

        public TolerantStringEnumConverter(object defaultValue)
        {
            _defaultValue = defaultValue;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                var value = base.ReadJson(reader, objectType, existingValue, serializer);
                return value != null && Enum.IsDefined(Nullable.GetUnderlyingType(objectType) ?? objectType, value) ? value : _defaultValue;
            }
            catch (JsonSerializationException)
            {
                return _defaultValue;
            }
        }
    }
}
