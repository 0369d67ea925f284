namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class FolderDto
    {
        public string Hash { get; set; }
        public string Name { get; set; }
    }

    public class GroupMember
    {
        public string EmailAddress { get; set; }
        public string RoleType { get; set; }
    }

    public class ProvisionUserResponse
    {
        public string ObsaDexId { get; set; }
        public string EmailAddress { get; set; }
    }

    public class RegistrationToken
    {
    }

    public class CreateFolderRequest
    {
        public string ObsaDexId { get; set; }
        public string Name { get; set; }
    }

    public class BaseMediaDto
    {
        public string Title { get; set; }
        public string Hash { get; set; }
        public string StorageFileId { get; set; }
    }

    public class CreateMediaRequest
    {
        public string Title { get; set; }
        public MediaPrivacy Privacy { get; set; }
        public string ParentFolderHash { get; set; }
        public TranscriptionOption TranscriptionOption { get; set; }
    }

    public class CompleteMediaRequest
    {
        public string Description { get; set; }
        public string MediaFileId { get; set; }
        public string PosterFileId { get; set; }
        public string SpritesFileId { get; set; }
        public string XmpFileId { get; set; }
    }

    public class PresentProfile
    {
        public string ObsaDexId { get; set; }
    }

    public class ProvisionUserRequest
    {
        public string ObsaDexId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
    }

    public enum MediaPrivacy
    {
        Private,
        Public
    }

    public enum TranscriptionOption
    {
        None,
        Automatic
    }
}
