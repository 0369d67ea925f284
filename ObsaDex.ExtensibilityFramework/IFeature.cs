using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework
{
    public interface IFeature
    {
        bool IsEnabled { get; }

        void Initialize(IAppContextProvider contextProvider);

        IEnumerable<IFeatureModule> GetModules();
    }

    public interface IFeatureModule
    {
    }

    public interface IAppContext
    {
    }

    public interface IAppContextProvider
    {
        T Get<T>();
    }
}
