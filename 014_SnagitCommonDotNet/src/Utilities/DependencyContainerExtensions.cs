/*
 * Extension methods that reach through an IDependencyContainer to the Unity container inside
 * SnagitDependencyContainerAdapter. They let callers register types with Unity lifetime managers
 * and injection members, which the adapter's own interface does not take. Each method checks the
 * concrete type first and returns null for any other container implementation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ObsaDex.DependencyInjection;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Policy;
using Unity.Registration;

namespace SnagitCommonDotNet.Utilities
{
	public static class DependencyContainerExtensions
	{
        public static UnityContainer UnityContainer(this IDependencyContainer container)
        {
            // The null-conditional yields null when the container is not the adapter.
            return (container as SnagitDependencyContainerAdapter)?.UnityContainer;
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IDependencyContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            var adapter = container as SnagitDependencyContainerAdapter;
            // The lifetime manager is cast to ITypeLifetimeManager because Unity's
            // type-registration overloads take that interface.
            return container is SnagitDependencyContainerAdapter 
                ? adapter.UnityContainer.RegisterType<TFrom, TTo>((ITypeLifetimeManager)lifetimeManager, injectionMembers)
                : null;
        }

        public static IUnityContainer RegisterType<T>(this IDependencyContainer container, LifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
        {
            // Only this overload fills in a missing lifetime manager. It uses a transient one, so
            // each resolve builds a new instance.
            if (lifetimeManager == null)
                lifetimeManager = new TransientLifetimeManager();

            var adapter = container as SnagitDependencyContainerAdapter;
            return container is SnagitDependencyContainerAdapter 
                ? adapter.UnityContainer.RegisterType<T>((ITypeLifetimeManager)lifetimeManager, injectionMembers)
                : null;
        }

        public static IUnityContainer RegisterType(this IDependencyContainer container, Type from, Type to, LifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
        {
            var adapter = container as SnagitDependencyContainerAdapter;
            return container is SnagitDependencyContainerAdapter 
                ? adapter.UnityContainer.RegisterType(from, to, (ITypeLifetimeManager)lifetimeManager, injectionMembers)
                : null;
        }
    }
}
