/*
 * Carries the feature modules that one AddFeatures call gathered, passed to ModulesAdded
 * subscribers as a list.
 */
using System;
using System.Collections.Generic;

using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public class ModulesAddedEventArgs : EventArgs
    {
        #region Public Constructors
        public ModulesAddedEventArgs(List<IFeatureModule> modules)
        {
            Modules = modules;
        }
        #endregion Public Constructors

        #region Public Properties
        public List<IFeatureModule> Modules { get; }
        #endregion Public Properties
    }
}
