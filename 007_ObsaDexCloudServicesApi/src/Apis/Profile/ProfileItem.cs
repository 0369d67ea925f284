/*
 * Holds one profile value as raw text plus a String or Array tag; AsType returns the text
 * unchanged for strings and JSON-deserializes it otherwise, e.g. Array text ["a","b"] into
 * IEnumerable<string>.
 */
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Profile {
	public class ProfileItem {
		public ProfileItemType Type { get; set; }
		public string RawValue { get; set; }

		public ProfileItem(string value, ProfileItemType type) {
			RawValue = value;
			Type = type;
		}

		public ProfileItem(string value) {
			RawValue = value;
			Type = ProfileItemType.String;
		}

		public T AsType<T>() where T : class {
			if(typeof(T) == typeof(string)) {
				return RawValue as T;
			}
			return JsonConvert.DeserializeObject<T>(RawValue);
		}
	}
}
