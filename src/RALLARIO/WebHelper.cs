using System;
using System.IO;
using Utils.Core;
using Utils.Net;

namespace RALLARIO
{
    /// <summary>
    /// Card models: where they are on the device and on the content server, and their download.
    /// </summary>
    public class WebHelper
    {
        public static WebHelper Instance { get; } = new WebHelper();

        /// <summary>
        /// Whether the card's model file is on the device; url is its resource on the server.
        /// </summary>
        public bool ExistModel(string name, out string url)
        {
            url = "Models/" + name + ".model";
            return File.Exists(FileHelper.PersistentDataPath(url, false));
        }

        /// <summary>
        /// Downloads a resource (a model, or the start-up content) into persistentDataPath when missing
        /// or newer on the server, else completes at once; true on success.
        /// </summary>
        public void CheckDownloadModel(bool exists, string url, Action<bool> onCompleted, Action<float> onProgress)
        {
            FTPClient ftp = FTPClient.instance;
            if (!ftp.connected)
            {
                ftp.Connect(Globals.Server, Globals.User, Globals.Password, (bool connected) =>
                {
                    if (connected)
                        CheckDownloadModel(exists, url, onCompleted, onProgress);
                    else
                        onCompleted(false);
                });
                return;
            }
            string path = FileHelper.PersistentDataPath(url, false);
            ftp.LastModified(url, (DateTime modified) =>
            {
                // No date: the server lacks the model or can't be reached, so the device's copy is all there is.
                if (modified == DateTime.MinValue)
                {
                    onCompleted(exists);
                    return;
                }
                if (exists && File.GetLastWriteTime(path) >= modified)
                {
                    onCompleted(true);
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                ftp.Download(url, path, onCompleted, onProgress);
            });
        }
    }
}
