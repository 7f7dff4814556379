using System.IO;
using UnityEngine;

namespace Utils.Core
{
    /// <summary>
    /// A file path split into its name (with any folders) and its extension (with the dot).
    /// </summary>
    public class FileDescription
    {
        public string filename;
        public string extension;
    }

    /// <summary>
    /// Files relative to Application.persistentDataPath.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Absolute path of relative; url gives the file:// form.
        /// </summary>
        public static string PersistentDataPath(string relative, bool url)
        {
            string path = Path.Combine(Application.persistentDataPath, relative);
            return url ? "file://" + path : path;
        }

        public static void Write(string relative, string text)
        {
            File.WriteAllText(CreateFolder(relative), text);
        }

        public static void Write(string relative, byte[] data)
        {
            File.WriteAllBytes(CreateFolder(relative), data);
        }

        public static FileDescription GetFileDescription(string file)
        {
            FileDescription description = new FileDescription();
            description.extension = Path.GetExtension(file);
            description.filename = file.Substring(0, file.Length - description.extension.Length);
            return description;
        }

        private static string CreateFolder(string relative)
        {
            string path = PersistentDataPath(relative, false);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }
    }
}
