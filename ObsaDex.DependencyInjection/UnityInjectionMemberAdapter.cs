namespace ObsaDex.DependencyInjection
{
    public class UnityInjectionMemberAdapter
    {
    }
}

namespace ObsaDex.DependencyInjection
{
    public class UnityLifetimeManagerAdapter
    {
    }
}
