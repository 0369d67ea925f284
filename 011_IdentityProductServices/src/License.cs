namespace ObsaDex.CloudServices
{
    public class License
    {
    }
}
