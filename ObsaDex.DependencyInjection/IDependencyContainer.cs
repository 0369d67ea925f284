namespace ObsaDex.DependencyInjection
{
    public interface IDependencyContainer
    {
        void RegisterInstance<T>(T instance);

        void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom;

        T Resolve<T>();
    }
}
