using System;
using System.Collections.Generic;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class FileWhitelist : IFileWhitelist
    {
        private static readonly HashSet<string> _extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "png", "jpg", "jpeg", "gif", "bmp", "tif", "tiff", "heic", "mp4", "mov", "m4v"
        };

        public bool IsValid(string fileName)
        {
            var dot = fileName.LastIndexOf('.');
            return dot > 0 && _extensions.Contains(fileName.Substring(dot + 1));
        }
    }
}
