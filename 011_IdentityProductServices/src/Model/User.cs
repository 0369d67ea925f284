/*
 * Holds a user's name and contact details. Incomplete is true when ProfileName or DisplayName is
 * null or empty, whatever the other fields hold. Clear sets every field to an empty string, not
 * null.
 */
namespace Identity.Product.Services.Model
{
    public sealed class User
    {
        public string ProfileName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string ProfilePictureUrl { get; set; }

        public bool Incomplete()
        {
            return string.IsNullOrEmpty(ProfileName) || string.IsNullOrEmpty(DisplayName);
        }

        public void Clear()
        {
            DisplayName = string.Empty;
            EmailAddress = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            ProfileName = string.Empty;
            ProfilePictureUrl = string.Empty;
        }
    }
}
