/*
 * Starts the "Loader" scene on fresh devices and checks the start-up fetch of the three content
 * files: everything from a local server, only what is newer, and a server that refuses
 * connections. Each case waits for the switch to "Home_new" as the sign that loading is over.
 */
using System;
using System.IO;
using RALLARIO;
using UnityEngine;
using UnityEngine.UI;
using Utils.Culture;
using Utils.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PreLoader and ContentController in the "Loader" scene.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Paths relative both to example/content and to the device folder.
        /// </summary>
        static readonly string[] Content = { "Tracking/Tarjetas.xml", "Tracking/Tarjetas.dat", "Trivia.xml" };

        [Fact]
        public void FetchesAllContentThenLoadsHome()
        {
            using (var server = new FtpServer())
            {
                string device = Host.NewDevice("Loader");
                var text = Host.Find<Text>("TextLoading");
                Assert.True(Host.RunUntil(() => text.text == "Loading"));
                Assert.Equal("Loader", Engine.sceneName);
                // 3 matches the three entries of Content.
                Assert.Equal(3, Host.Find<Slider>("SliderLoading").value);
                Assert.True(Host.RunUntil(() => Engine.sceneName == "Home_new"));
                foreach (var file in Content)
                {
                    Assert.True(File.Exists(Path.Combine(device, file)));
                }
            }
        }

        /// <summary>
        /// A file on the device is fetched again only when the server's copy is newer.
        /// </summary>
        [Fact]
        public void FetchesOnlyWhatIsNewerOnTheServer()
        {
            using (var server = new FtpServer())
            {
                // No scene is named, so the files can be placed before the loader starts.
                string device = Host.NewDevice();
                Host.CopyContent(Content);
                string kept = Path.Combine(device, "Trivia.xml"), stale = Path.Combine(device, Content[0]);
                File.WriteAllText(kept, "kept");
                File.WriteAllText(stale, "stale");
                // Trivia.xml on the server is older than the device copy just written, so it is
                // not fetched and "kept" stays.
                File.SetLastWriteTime(Path.Combine(server.Folder, "Trivia.xml"), new DateTime(2000, 1, 1));
                // Tarjetas.xml on the device is now older than the server's copy, so it is fetched
                // again and ends equal to it.
                File.SetLastWriteTime(stale, new DateTime(2000, 1, 1));
                Engine.LoadScene("Loader");
                Assert.True(Host.RunUntil(() => Engine.sceneName == "Home_new"));
                Assert.Equal("kept", File.ReadAllText(kept));
                Assert.Equal(File.ReadAllText(Path.Combine(server.Folder, Content[0])), File.ReadAllText(stale));
            }
        }

        /// <summary>
        /// Server down: on to Home with the content on the device, else the localized dialog and no footer.
        /// </summary>
        [Fact]
        public void ServerDownGoesOnOnlyWithContent()
        {
            // Set before NewDevice, which does not change Globals.Server; both halves of this test
            // use this port 1 address with no server on it.
            Globals.Server = "ftp://127.0.0.1:1";
            Host.NewDevice("Loader");
            // Set after NewDevice, which resets the language to "en", and before the dialog text
            // is filled in.
            LocalizationManager.instance.language = "es";
            var dialog = Host.Find<Text>("TextDialog");
            Assert.True(Host.RunUntil(() => dialog.text != string.Empty));
            Assert.Equal("No hay conexión a internet. Conéctate e inténtalo de nuevo.", dialog.text);
            Assert.False(Host.Find<UUIRect>("Footer").isVisible);
            Assert.Equal("Loader", Engine.sceneName);

            // Same address; with the content copied to the device the loader goes on to Home.
            Host.NewDevice();
            Host.CopyContent(Content);
            Engine.LoadScene("Loader");
            Assert.True(Host.RunUntil(() => Engine.sceneName == "Home_new"));
        }
    }
}
