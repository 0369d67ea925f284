/*
 * Carries an API error's message text, read from a field named message.
 */
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api
{
    internal class ApiErrorResponse
    {
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
