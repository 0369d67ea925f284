/*
 * A plain holder for a file's id and content URL, with no behavior.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api
{
    public class ObsaDexFile
    {
        public string Id { get; set; }
        public string ContentUrl { get; set; }
    }
}
