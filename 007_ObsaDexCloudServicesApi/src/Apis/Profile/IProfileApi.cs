using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Profile {
	public enum ProfileItemType {
		String,
		Array
	}

	public interface IProfileApi {
		Task<UserProfile> GetProfileAsync(string obsaDexId, string profileName);
	}
}
