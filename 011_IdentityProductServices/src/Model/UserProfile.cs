namespace Identity.Product.Services.Model
{
    public sealed class UserProfile
    {
        public Token Token { get; set; } = new Token();
        public User User { get; set; } = new User();
        public bool HasAccount { get; set; }
        public bool KeyPollingDisabled { get; set; }
        public Survey Survey { get; set; } = new Survey();
    }
}
