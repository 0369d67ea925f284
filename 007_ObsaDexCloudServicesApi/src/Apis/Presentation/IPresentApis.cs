namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Model;
    using OAuth;

    public interface IPresentApiFactory
    {
        IUserApi CreateUserApi(IOauth2AccessTokenProvider accessTokenProvider);
        IMediaApi CreateMediaApi(IOauth2AccessTokenProvider accessTokenProvider);
        IFolderApi CreateFolderApi(IOauth2AccessTokenProvider accessTokenProvider);
    }

    public interface IMediaApi
    {
        Task<BaseMediaDto> CreateAsync(CreateMediaRequest createMediaRequest);
        Task<BaseMediaDto> GetAsync(string hash);
        Task CompleteAsync(string hash, CompleteMediaRequest completeMediaRequest);
        Task DeleteAsync(string hash);
    }

    public interface IUserApi
    {
        Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId);
        Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null);
        Task<PresentProfile> GetProfileAsync();
    }

    public interface IFolderApi
    {
        Task<FolderDto> CreateFolderAsync(string obsaDexId, string name, string parentFolderHash = null);
        Task<FolderDto> GetRootFolderAsync(string obsaDexId);
    }

    public interface IGroupApi
    {
        Task<List<GroupMember>> GetGroupMembersAsync(string groupId);
        Task AddMediaToGroupAsync(string hash, string groupId);
        Task RemoveMediaFromGroupAsync(string hash, string groupId);
        Task AddMemberToGroupAsync(string memberEmail, string role, string groupId);
    }

    public interface IInstanceInformationApi
    {
        Task<InstanceInformation> GetInstanceInformationAsync();
    }
}
