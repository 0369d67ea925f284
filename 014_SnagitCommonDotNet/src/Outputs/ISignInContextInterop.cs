/*
 * One notification, OnSignedIn, for implementations to handle after sign-in.
 */
namespace SnagitCommonDotNet.Outputs
{
    public interface ISignInContextInterop
    {
        void OnSignedIn();
    }
}
