using System;
using System.Linq;
using Unity;

namespace ObsaDex.DependencyInjection
{
    public class UnityContainerAdapter : IDependencyContainer
    {
        private readonly UnityContainer _container = new UnityContainer();

        public void RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance(instance);
        }

        public void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
        {
            if (injectionMembers == null || injectionMembers.Any())
                throw new NotSupportedException();

            _container.RegisterType<TFrom, TTo>();
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
