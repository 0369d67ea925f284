using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Clears the hidden attribute of a file for the lifetime of the object and sets it again afterwards.</summary>
    public sealed class FileUnhiderRehider : IDisposable
    {
        private readonly string _path;
        private readonly bool _wasHidden;

        public FileUnhiderRehider(string path)
        {
            _path = path;
            _wasHidden = File.Exists(path) && File.GetAttributes(path).HasFlag(FileAttributes.Hidden);
            if (_wasHidden)
            {
                File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.Hidden);
            }
        }

        public void Dispose()
        {
            if (_wasHidden && File.Exists(_path))
            {
                File.SetAttributes(_path, File.GetAttributes(_path) | FileAttributes.Hidden);
            }
        }
    }
}
