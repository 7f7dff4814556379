using System.IO;
using UnityEngine;
using Utils;
using Utils.Media.Internal;
using Xunit;
using Logger = Utils.Core.Logger;

namespace Tests
{
    /// <summary>
    /// Logger's file, and the gallery through the stand-in plugin and UtilsListener.
    /// </summary>
    public class MediaTests
    {
        /// <summary>
        /// With no Setup the log goes to log.txt, saved when a scene load disables the logger;
        /// Setup names another file in a folder.
        /// </summary>
        [Fact]
        public void LoggerSavesItsFile()
        {
            string device = Host.NewDevice();
            Logger.instance.Log("first");
            Application.LoadLevel("Home_new");
            Engine.Frame(0.1f);
            Assert.Contains("first", File.ReadAllText(Path.Combine(device, "log.txt")));
            Logger.instance.Setup("logs/app.txt");
            Logger.instance.LogError("broken");
            Logger.instance.Save();
            Assert.Contains("ERROR: ", File.ReadAllText(Path.Combine(device, "logs/app.txt")));
        }

        /// <summary>
        /// A saved texture is a PNG of its size in the plugin's folder, named as asked or as a
        /// Screenshot, and UtilsListener reports its path.
        /// </summary>
        [Fact]
        public void GallerySavesTextureAndReports()
        {
            string device = Host.NewDevice();
            new GameObject("UtilsListener").AddComponent<UtilsListener>();
            string saved = null;
            System.Action<string> onSaved = p => saved = p;
            UtilsListener.onSaveGalleryCompleted += onSaved;
            try
            {
                SingletonInstance<GalleryAndroid>.instance.SaveToGallery(new Texture2D(4, 2), "snap.png");
                Assert.True(Host.RunUntil(() => saved != null));
                Assert.Equal(Path.Combine(device, "Pictures", "snap.png"), saved);
                byte[] png = File.ReadAllBytes(saved);
                Assert.Equal((byte)'P', png[1]);
                Assert.Equal(4, png[19]);
                Assert.Equal(2, png[23]);
                saved = null;
                SingletonInstance<GalleryAndroid>.instance.SaveToGallery(new Texture2D(4, 2));
                Assert.True(Host.RunUntil(() => saved != null));
                Assert.StartsWith("Screenshot-", Path.GetFileName(saved));
            }
            finally
            {
                UtilsListener.onSaveGalleryCompleted -= onSaved;
            }
        }
    }
}
