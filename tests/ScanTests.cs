using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Utils;
using Utils.Culture;
using Utils.UI;
using Vuforia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AugmentedRealityController with WebHelper and Model in the "AR" scene.
    /// </summary>
    public class ScanTests
    {
        /// <summary>
        /// A card 1-25 found shows the spinner, downloads its model, shows it under the marker and
        /// allows scanning; lost hides it; found again shows it with no new download; back goes home.
        /// </summary>
        [Fact]
        public void FoundCardDownloadsAndShowsItsModel()
        {
            using (var server = new FtpServer())
            {
                Host.OpenScan("en");
                var card = Card("Tarjeta3");
                var scan = Host.Find<UUIButton>("ButtonScan");
                var spinner = Host.Find<UUIImage>("Spinner");
                string model = Path.Combine(Application.persistentDataPath, "Models/Tarjeta3.model");

                card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
                Assert.True(spinner.isVisible);
                Assert.False(scan.interactable);
                Assert.True(Host.RunUntil(() => Shown(card)));
                Assert.True(File.Exists(model));
                Assert.False(spinner.isVisible);
                Assert.True(scan.interactable);

                card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
                Assert.False(Shown(card));
                Assert.False(scan.interactable);

                string served = Path.Combine(server.Folder, "Models/Tarjeta3.model");
                File.WriteAllText(served, "newer");
                File.SetLastWriteTime(served, DateTime.Now.AddHours(1));
                card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
                Host.Run(1);
                Assert.True(Shown(card));
                Assert.Single(card.GetComponentsInChildren<Renderer>(true));
                Assert.Equal(string.Empty, File.ReadAllText(model));
                Assert.True(scan.interactable);

                Assert.True(Host.Find<UUIButton>("ButtonBack").Press());
                Assert.True(Host.RunUntil(() => Engine.sceneName == "Home_new"));
            }
        }

        /// <summary>
        /// A model on the device loads with no download unless the server's copy is newer; one
        /// loaded while its card is out of view stays hidden until the card is seen; a card seen
        /// while another loads leaves that one's load alone.
        /// </summary>
        [Fact]
        public void DeviceModelLoadsUnlessServerHasNewer()
        {
            using (var server = new FtpServer())
            {
                Host.OpenScan("en");
                string three = Path.Combine(Application.persistentDataPath, "Models/Tarjeta3.model");
                string seven = Path.Combine(Application.persistentDataPath, "Models/Tarjeta7.model");
                Directory.CreateDirectory(Path.GetDirectoryName(three));
                File.WriteAllText(three, "device");
                File.WriteAllText(seven, "device");
                File.SetLastWriteTime(seven, new DateTime(2000, 1, 1));

                Card("Tarjeta3").CurrentStatus = TrackableBehaviour.Status.TRACKED;
                Card("Tarjeta7").CurrentStatus = TrackableBehaviour.Status.TRACKED;
                Assert.True(Host.RunUntil(() => Shown(Card("Tarjeta3"))));
                Assert.Equal("device", File.ReadAllText(three));
                Card("Tarjeta3").CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
                Card("Tarjeta7").CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;

                var card = Card("Tarjeta7");
                card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
                card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
                Assert.True(Host.RunUntil(() => card.GetComponentsInChildren<Renderer>(true).Length == 1));
                Assert.Equal(string.Empty, File.ReadAllText(seven));
                Assert.False(Shown(card));
                card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
                Assert.True(Shown(card));
            }
        }

        /// <summary>
        /// Offline with no model: the localized no-connection dialog, popped by Ok and by Escape; a
        /// model on the device loads, and a card seen meanwhile waits; Escape at the scan layer quits.
        /// </summary>
        [Fact]
        public void OfflineDialogThenEscapeQuitsAtRoot()
        {
            var nav = Host.OpenScan("es");
            var card = Card("Tarjeta3");
            Application.internetReachability = NetworkReachability.NotReachable;

            card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.Equal("DialogBox", nav.current.name);
            Assert.Equal(LocalizationManager.instance.Get("HaveConnection"), Host.Find<UUIText>("TextDialog").text);
            Assert.True(Host.Find<UUIButton>("ButtonLeft").Press());
            Assert.Equal("ScanView", nav.current.name);

            card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.Equal("DialogBox", nav.current.name);
            Engine.Press(KeyCode.Escape);
            Engine.Frame(0.1f);
            Assert.Equal("ScanView", nav.current.name);
            Assert.False(Engine.quitRequested);

            foreach (string name in new[] { "Tarjeta3", "Tarjeta7" })
            {
                string model = Path.Combine(Application.persistentDataPath, "Models", name + ".model");
                Directory.CreateDirectory(Path.GetDirectoryName(model));
                File.WriteAllText(model, "device");
            }
            card.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            card.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Card("Tarjeta7").CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.True(Host.RunUntil(() => Shown(card)));
            Assert.False(Shown(Card("Tarjeta7")));
            Engine.Press(KeyCode.Escape);
            Engine.Frame(0.1f);
            Assert.True(Engine.quitRequested);
        }

        static ImageTargetBehaviour Card(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<ImageTargetBehaviour>().First(t => t.TrackableName == name);
        }

        static bool Shown(ImageTargetBehaviour card)
        {
            return card.GetComponentsInChildren<Renderer>(true).Any(r => r.enabled);
        }
    }
}
