/*
 * Finds output plugin features in one or more directories off the UI thread and hands them to the
 * shared feature provider. Each directory gets a fresh MefWrapper, and its results are listed at
 * once, so all loading happens inside Task.Run. Only after the whole batch is found are the
 * features added, in one AddFeatures call back on the awaiting context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    internal class FeatureResolver : IFeatureResolver
    {
        #region Private Fields
        private readonly IThreadSafeFeatureProvider _featureProvider;
        #endregion Private Fields

        #region Public Constructors
        public FeatureResolver(IThreadSafeFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }
        #endregion Public Constructors

        #region Public Methods
        public async Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories)
        {
            // The async Task.Run helps this return before the resolver finishes, which means the UI isn't blocked.
            var features = new List<IFeature>();
            await Task.Run(() =>
            {
                foreach (var directory in directories)
                {
                    // If resolving any directory throws, the exception leaves through the await
                    // and AddFeatures never runs, so features already found in earlier directories
                    // are dropped too.
                    features.AddRange(ResolveFeatures(directory));
                }
            });
            _featureProvider.AddFeatures(features);
        }

        public async Task ResolveFeaturesInDirectoryAsync(string directory)
        {
            // The async Task.Run helps this return before the resolver finishes, which means the UI isn't blocked.
            var features = new List<IFeature>();
            await Task.Run(() =>
            {
                features.AddRange(ResolveFeatures(directory));
            });
            _featureProvider.AddFeatures(features);
        }
        #endregion Public Methods

        #region Private Methods
        private static IEnumerable<IFeature> ResolveFeatures(string directory)
        {
            var mefWrapper = new MefWrapper();
            // ToList forces the composition to run here, on the worker thread.
            return mefWrapper.ResolveFeaturesInDirectory(directory).ToList();
        }
        #endregion Private Methods
    }
}
