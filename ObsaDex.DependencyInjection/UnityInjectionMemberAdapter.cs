namespace ObsaDex.DependencyInjection
{
    public class UnityInjectionMemberAdapter
    {
    }
}
