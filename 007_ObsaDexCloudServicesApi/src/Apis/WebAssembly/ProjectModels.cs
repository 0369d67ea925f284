namespace ObsaDex.CloudServices.Api.Apis.WebAssembly
{
	public class ProjectResponse
	{
	}

	public class ProjectCreationParameters
	{
	}

	public class ProjectUpdateRequest
	{
	}
}
