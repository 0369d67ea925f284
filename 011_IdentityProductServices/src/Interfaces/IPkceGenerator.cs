namespace Identity.Product.Services.Interfaces
{
    public interface IPkceGenerator
    {
        string CurrentCodeVerifier { get; }

        string CurrentCodeChallenge { get; }

        string GetCodeVerifier();

        string GetCodeChallenge(string codeVerifier);
    }
}
