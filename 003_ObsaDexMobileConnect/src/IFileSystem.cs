namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Abstracts out all file system interaction
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// does this directory exist
        /// </summary>
        /// <param name="directory">full directory path</param>
        /// <returns>true if the directory exists</returns>
        bool DirectoryExists(string directory);

        /// <summary>
        /// Create the directory specificed by the full path
        /// </summary>
        /// <param name="directory">full directory path</param>
        void CreateDirectory(string directory);

        /// <summary>
        /// Append all of the text to the file with the specificed full path 
        /// </summary>
        /// <param name="fullPath">full path of the file</param>
        /// <param name="text">text to append to the file</param>
        void AppendAllText(string fullPath, string text);

        /// <summary>
        /// get the length of the file in bytes
        /// </summary>
        /// <param name="fullPath">full path of the file</param>
        /// <returns>number of bytes in this file</returns>
        long GetFileLength(string fullPath);

        /// <summary>
        /// Delete the file specified
        /// </summary>
        /// <param name="fullPath">full path of the file</param>
        void DeleteFile(string fullPath);

        /// <summary>
        /// Does the file exist
        /// </summary>
        /// <param name="fullPath">full path of the file</param>
        /// <returns>true if it does</returns>
        bool FileExists(string fullPath);
    }
}
