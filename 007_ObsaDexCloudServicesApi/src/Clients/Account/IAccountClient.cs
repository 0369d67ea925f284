namespace ObsaDex.CloudServices.Api.Clients.Account
{
	public interface IAccountClient
	{
	}
}
