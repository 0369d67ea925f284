namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	public interface IMultiplexingHintFactory
	{
		IMultiplexingHint CreateFromHeaderValue(string headerValue);
	}
}
