/*
 * Represents one named profile of one user as a key-to-ProfileItem map, and converts that map back
 * into plain JSON for ProfileApi's create and upsert bodies. String items serialize as JSON
 * strings, while Array items, stored as JSON text, serialize as real JSON arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Profile {
	public class UserProfile {
		public static readonly string DefaultProfileName = "default";

		public static class DefaultKeys {
			public static readonly string Email = "_email";
			public static readonly string IsActivated = "_isActivated";
			public static readonly string TwitterId = "twitterId";
			public static readonly string DisplayName = "displayName";
			public static readonly string FirstName = "_firstName";
			public static readonly string LastName = "_lastName";
			public static readonly string ProfilePictureUrl = "profilePictureUrl";
		}

		public string ObsaDexId { get; private set; }
		public string ProfileName { get; private set; }

		public IDictionary<string, ProfileItem> Data { get; set; }

		public UserProfile(string obsaDexId, string profileName) : this(obsaDexId, profileName, new Dictionary<string, ProfileItem>()) { }

		public UserProfile(string obsaDexId, string profileName, IEnumerable<KeyValuePair<string, ProfileItem>> data) {
			ObsaDexId = obsaDexId;
			ProfileName = profileName;

			// Copies the pairs into a new dictionary, so later changes to the source sequence
			// don't show here; a duplicate key makes ToDictionary throw.
			Data = data.ToDictionary(i => i.Key, i => i.Value);
		}

		public string DataAsJson() {
			// Example: displayName as String "Ann" and tags as Array text ["a"] produce
			// {"displayName":"Ann","tags":["a"]}.
			var rawTypeData = Data.ToDictionary(kvp=>kvp.Key, GetValueAsRawType);
			return JsonConvert.SerializeObject(rawTypeData);
		}

		private static object GetValueAsRawType(KeyValuePair<string, ProfileItem> kvp) {
			if(kvp.Value.Type == ProfileItemType.String) {
				return kvp.Value.AsType<string>();
			} else if(kvp.Value.Type == ProfileItemType.Array) {
				return kvp.Value.AsType<IEnumerable<string>>();
			} else {
				// Any ProfileItemType other than String or Array stops serialization here.
				throw new InvalidOperationException($"Encountered unexpected ProfileItemType of {kvp.Value.Type}");
			}
		}
	}
}
