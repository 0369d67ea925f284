/*
 * Implements IDependencyContainer by forwarding registrations and resolutions to one
 * UnityContainer, which it either creates or receives from the caller. It exposes that container
 * so the extension methods can reach Unity-only features. Type mappings, named or unnamed, work
 * only with an empty injection-member list, and the overloads taking a lifetime manager always
 * throw NotSupportedException. Disposing the adapter disposes the container, including one passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.DependencyInjection;
using Unity;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Temporary class used to get everything converted to generic classes.
	/// This is based on Unity, however eventually we should move this project
	/// off of Unity, hence this class to help with that.
	/// </summary>
	public class SnagitDependencyContainerAdapter : IDependencyContainer
    {
        /// <summary>
        /// Set only in the constructors; DependencyContainerExtensions reads it to call Unity
        /// directly.
        /// </summary>
        public UnityContainer UnityContainer { get; private set; }

        public SnagitDependencyContainerAdapter()
        {
            UnityContainer = new UnityContainer();
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the container; only Dispose() releases
        /// it.
        /// </summary>
        ~SnagitDependencyContainerAdapter()
        {
            Dispose(false);
        }

        public SnagitDependencyContainerAdapter(UnityContainer container)
        {
            UnityContainer = container;
        }

        public void RegisterInstance<T>(T instance)
        {
            UnityContainer.RegisterInstance(instance);
        }
        public void RegisterInstance<T>(T instance, string name)
        {
            UnityContainer.RegisterInstance(typeof(T), name, instance);
        }

        public void RegisterType<TFrom, TTo>(string name, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
        {
            // An explicit null array or any member at all is rejected, because the members are
            // never converted to Unity types. Calling with no extra arguments passes an empty
            // array and succeeds.
            if (injectionMembers == null || injectionMembers.Any())
                throw new NotSupportedException();

            UnityContainer.RegisterType<TFrom, TTo>(name);
        }

        public void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
        {
            if (injectionMembers == null || injectionMembers.Any())
                throw new NotSupportedException();

            UnityContainer.RegisterType<TFrom, TTo>();
        }

        public void RegisterType<TFrom, TTo>(UnityLifetimeManagerAdapter lifetimeManager, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
        {
            throw new NotSupportedException();
        }


        public void RegisterType<TFrom, TTo>(string name, UnityLifetimeManagerAdapter lifetimeManager, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
        {
            throw new NotSupportedException();
        }

        public T Resolve<T>()
        {
            return UnityContainer.Resolve<T>();
        }

        public object Resolve(Type t)
        {
            return UnityContainer.Resolve(t);
        }

        public T Resolve<T>(string name)
        {
            return UnityContainer.Resolve<T>(name);  
        }

        public object Resolve(Type t, string name)
        {
            return ((IUnityContainer)UnityContainer).Resolve(t, name);
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            return UnityContainer.ResolveAll(t);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after a full dispose keeps the finalizer from running on an
            // already released object.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && UnityContainer != null)
                UnityContainer.Dispose();
        }
    }
}
