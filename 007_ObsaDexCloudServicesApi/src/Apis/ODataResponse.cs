/*
 * Generic wrapper whose settable Value property carries a payload of type T.
 */
namespace ObsaDex.CloudServices.Api.Apis
{
	internal class ODataResponse<T>
	{
		public T Value { get; set; }
	}
}
