namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	public interface IMultiplexingHintFactory
	{
	}
}
