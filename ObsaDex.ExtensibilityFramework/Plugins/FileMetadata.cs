using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    public enum FileFormatType
    {
        Image,
        Video
    }

    public enum FileFormat
    {
        Png,
        Jpg,
        Gif,
        Bmp,
        Tif,
        Mp4
    }

    public static class FileFormatUtils
    {
        private static readonly Dictionary<FileFormat, string[]> Extensions = new Dictionary<FileFormat, string[]>
        {
            { FileFormat.Png, new[] { ".png" } },
            { FileFormat.Jpg, new[] { ".jpg", ".jpeg" } },
            { FileFormat.Gif, new[] { ".gif" } },
            { FileFormat.Bmp, new[] { ".bmp" } },
            { FileFormat.Tif, new[] { ".tif", ".tiff" } },
            { FileFormat.Mp4, new[] { ".mp4" } },
        };

        public static FileFormat GetFileFormatFromExtension(string extension)
        {
            var ext = extension?.StartsWith(".") == true ? extension : "." + extension;
            var match = Extensions.FirstOrDefault(x => x.Value.Contains(ext, StringComparer.OrdinalIgnoreCase));
            if (match.Value == null)
            {
                throw new ArgumentException("Unknown file format: " + extension, nameof(extension));
            }

            return match.Key;
        }

        public static IEnumerable<string> GetExtensions(this FileFormat format)
        {
            return Extensions[format];
        }

        public static bool IsOfType(this FileFormat format, FileFormatType type)
        {
            switch (format)
            {
                case FileFormat.Mp4:
                    return type == FileFormatType.Video;
                default:
                    return type == FileFormatType.Image;
            }
        }
    }

    public class FileMetadata
    {
        public FileMetadata(string filePath, double fileSize, FileFormat format)
        {
            FilePath = filePath;
            Format = format;
        }

        public string FilePath { get; }

        public FileFormat Format { get; }
    }

    public class ImageMetadata : FileMetadata
    {
        public ImageMetadata(string filePath, double fileSize, Size dimensions, FileFormat format)
            : base(filePath, fileSize, format)
        {
        }
    }

    public class AnimatedGifMetadata : ImageMetadata
    {
        public AnimatedGifMetadata(string filePath, double fileSize, Size dimensions)
            : base(filePath, fileSize, dimensions, FileFormat.Gif)
        {
        }
    }

    public class VideoMetadata : FileMetadata
    {
        public VideoMetadata(string filePath, TimeSpan duration, double fileSize, Size dimensions, FileFormat format)
            : base(filePath, fileSize, format)
        {
        }
    }
}
