namespace Identity.Product.Services.Interfaces
{
    public interface IPkceGenerator
    {
        string GetCodeVerifier();

        string GetCodeChallenge(string codeVerifier);
    }
}
