namespace Identity.Product.Services.Migration
{
    using System;
    using System.IO;
    using Model;
    using ObsaDex.Logging;
    using Snapshots;

    public class MigrationTool
    {
        private readonly ProductData _product;
        private readonly string _folder;

        public MigrationTool(ProductData product, string folder)
        {
            _product = product;
            _folder = folder;
        }

        public void Execute(UserProfile profile)
        {
            if (string.IsNullOrEmpty(_folder) || !Directory.Exists(_folder))
            {
                return;
            }

            string newestFile = null;
            Version newestVersion = null;
            foreach (var file in Directory.GetFiles(_folder))
            {
                if (ProfileCache.ParseVersion(file, out var version)
                    && ProductHistory.IsReleasedVersion(_product, version)
                    && (newestVersion == null || version > newestVersion))
                {
                    newestVersion = version;
                    newestFile = file;
                }
            }

            if (newestFile == null)
            {
                return;
            }

            Log.Info($"Migrating profile cache from {newestFile}");
            SnapshotFactory.GetSnapshot(newestVersion).Execute(newestFile, profile);
        }
    }
}
