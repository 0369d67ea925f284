namespace ObsaDex.CloudServices.Api.Models
{
	public class ShareResponse
	{
	}

	public class CreateShareRequest
	{
	}

	public class UpdateShareRequest
	{
	}
}
