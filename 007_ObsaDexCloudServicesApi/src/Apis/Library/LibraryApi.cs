/*
 * Calls the library service's destinations endpoint to list the user's destinations, optionally
 * filtered by supported actions and types, and to delete one by id. Each call builds a RestRequest
 * and sends it with the bearer token through AuthenticateAndExecuteTaskAsync. Unexpected status
 * codes then become exceptions before the body is used. Listing maps each raw response model into
 * a Destination, parsing the string enums case-insensitively and falling back to Unknown or NotSet
 * for unrecognised text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Apis.Library.Model;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.RestSharp;

namespace ObsaDex.CloudServices.Api.Apis.Library
{
    public class LibraryApi : BaseApi, ILibraryApi
    {
        public static readonly string UpdateAuthenticationUriKey = "UpdateAuthenticationUri";
        /// <summary>
        /// Key of the exception Data entry holding the response status code. HandleErrorResponses
        /// sets it only for unexpected statuses other than 401 and 409.
        /// </summary>
        public static readonly string ResponseHttpStatusCodeKey = "ResponseHttpStatusCode";

        public LibraryApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config) : base(accessTokenProvider, config, "/api/v1")
        {
            // Defaults to 1, so every listing request sends assetScaleFactor=1 unless the caller
            // changes it.
            AssetScaleFactor = 1;
        }

        public uint AssetScaleFactor { get; set; }

        public Task<List<Destination>> GetUserDestinationsAsync()
        {
            // An empty array selects the action-filter overload. With both filters empty, neither
            // the actions nor the destinationTypes parameter is sent.
            return GetUserDestinationsAsync(new DestinationAction[0]);
        }

        public Task<List<Destination>> GetUserDestinationsAsync(params DestinationAction[] requiredSupportedActions)
        {
            return GetUserDestinationsAsync(requiredSupportedActions, Enumerable.Empty<DestinationType>());
        }

        public Task<List<Destination>> GetUserDestinationsAsync(params DestinationType[] destinationTypes)
        {
            return GetUserDestinationsAsync(Enumerable.Empty<DestinationAction>(), destinationTypes);
        }

        /// <summary>
        /// Every other listing overload ends up here. Neither argument may be null, since ToArray
        /// is called on both.
        /// </summary>
        public async Task<List<Destination>> GetUserDestinationsAsync(IEnumerable<DestinationAction> requiredSupportedActions, IEnumerable<DestinationType> destinationTypes)
        {
            var request = new RestRequest
            {
                Resource = "destinations",
                Method = Method.GET,
                RequestFormat = DataFormat.Json,
            };

            request.AddParameter("assetScaleFactor", AssetScaleFactor, ParameterType.QueryString);

            var actions = requiredSupportedActions.ToArray();
            if (actions.Length != 0)
            {
                // Actions go through an explicit name mapping, so NotSet or an undefined value
                // throws ArgumentOutOfRangeException here, before any request is sent.
                request.AddParameter("actions", SerializeActionsToCommaSeparatedList(actions), ParameterType.QueryString);
            }

            var types = destinationTypes.ToArray();
            if (types.Length != 0)
            {
                // Types are joined by their enum names, for example Relay and Present give
                // "Relay,Present". No parameter type is given, so RestSharp's default GetOrPost is
                // used.
                request.AddParameter("destinationTypes", string.Join(",", types));
            }

            var response = await RestClient.AuthenticateAndExecuteTaskAsync<List<DestinationResponseModel>>(request, _accessTokenProvider).ConfigureAwait(false);
            // The status check must run first, so an error response with an undeserializable body
            // raises the status-specific exception rather than DeserializationFailureException.
            HandleErrorResponses(response, HttpStatusCode.OK);
            VerifyDeserializationSuccess(response, HttpStatusCode.OK);

            // Data cannot be null here: a 200 with null data threw above, and any other status
            // threw in HandleErrorResponses.
            return response.Data.Select(ConvertResponseToDestination).ToList();
        }

        /// <summary>
        /// Maps actions to wire names, for example [Share, IsRelay] becomes "share,isRelay". NotSet
        /// or an undefined value such as 4 throws when string.Join enumerates the sequence.
        /// </summary>
        private static string SerializeActionsToCommaSeparatedList(IEnumerable<DestinationAction> actions)
        {
            var actionStrings = actions.Select(a =>
            {
                switch (a)
                {
                    case DestinationAction.Share:
                        return "share";

                    case DestinationAction.List:
                        return "list";

                    case DestinationAction.Publish:
                        return "publish";

                    case DestinationAction.IsRelay:
                        return "isRelay";

                    case DestinationAction.Captures:
                        return "captures";

                    case DestinationAction.NotSet:
                    default:
                        throw new ArgumentOutOfRangeException(nameof(actions), $"The destination action {a} was out of range and cannot be serialized");
                }
            });

            return string.Join(",", actionStrings);
        }

        private static Destination ConvertResponseToDestination(DestinationResponseModel responseModel)
        {
            // The parse ignores case, so "relay" gives Relay, and a numeric string such as "2"
            // also parses to Relay. Null or unrecognised text becomes Unknown.
            if (!Enum.TryParse(responseModel.DestinationType, true, out DestinationType destinationType))
            {
                destinationType = DestinationType.Unknown;
            }

            // Unrecognised action names become NotSet instead of being dropped, so ValidActions
            // has the same length as the response list. The response's ValidActions must be
            // non-null for Select. DestinationTypeRawValue keeps the text even when the parsed
            // type is Unknown.
            var destination = new Destination
            {
                Description = responseModel.Description,
                AccountName = responseModel.AccountName,
                DestinationId = responseModel.DestinationId,
                Logo = responseModel.Logo,
                LogoScaleFactor = responseModel.LogoScaleFactor,
                BannerLogo = responseModel.BannerLogo,
                BannerLogoScaleFactor = responseModel.BannerLogoScaleFactor,
                Name = responseModel.Name,
                ValidActions = responseModel.ValidActions.Select(action => Enum.TryParse(action, true, out DestinationAction validAction) ? validAction : DestinationAction.NotSet).ToList(),
                Attributes = responseModel.Attributes,
                DestinationType = destinationType,
                DestinationTypeRawValue = responseModel.DestinationType
            };
            return destination;
        }

        public async Task<bool> RemoveDestinationAsync(string destinationId)
        {
            // Null, empty and whitespace ids are rejected before any network call.
            if (string.IsNullOrWhiteSpace(destinationId))
            {
                throw new ArgumentException("The destination id cannot be null or empty", nameof(destinationId));
            }

            var request = new RestRequest
            {
                Resource = "destinations/{destinationId}",
                Method = Method.DELETE,
                RequestFormat = DataFormat.Json,
            };

            request.AddUrlSegment("destinationId", destinationId);

            var response = await RestClient.AuthenticateAndExecuteTaskAsync(request, _accessTokenProvider).ConfigureAwait(false);

            // 404 is checked before HandleErrorResponses, which would otherwise throw a generic
            // LibraryApiException for it.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new DestinationDoesNotExistException($"Destination with id {destinationId} does not exist");
            }

            // Only 204 counts as success here.
            HandleErrorResponses(response, HttpStatusCode.NoContent);

            // Always true when it returns, because every failure surfaces as an exception.
            return true;
        }

        /// <summary>
        /// Throws for any status not in expected. 401 always throws UnauthorizedException, even if
        /// it was expected. 409 throws a plain LibraryApiException. Any other unexpected code
        /// throws a LibraryApiException carrying the status in Data, for example a 500 when 200 was
        /// expected stores InternalServerError under ResponseHttpStatusCodeKey.
        /// </summary>
        private static void HandleErrorResponses(IRestResponse response, params HttpStatusCode[] expected)
        {
            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    throw new UnauthorizedException(response.ToErrorString());
                case HttpStatusCode.Conflict when !expected.ToList().Contains(response.StatusCode):
                    throw new LibraryApiException(response.ToErrorString());
                default:
                    if (!expected.ToList().Contains(response.StatusCode))
                    {
                        throw new LibraryApiException(response.ToErrorString())
                        {
                            Data =
                            {
                                [ResponseHttpStatusCodeKey] = response.StatusCode
                            }
                        };
                    }

                    break;
            }
        }

        /// <summary>
        /// Checks only responses whose status was expected; a null Data there means the body did
        /// not deserialize into T.
        /// </summary>
        private static void VerifyDeserializationSuccess<T>(IRestResponse<T> response, params HttpStatusCode[] expected) where T : class
        {
            if (expected.Contains(response.StatusCode) && response.Data == null)
            {
                throw new DeserializationFailureException($"Failed to deserialize server response to type {typeof(T).Name}");
            }
        }
    }
}
