/*
 * Takes one photo in the AR scene and follows it through the social layer. Card 3 is tracked
 * offline with its model copied from the example content, the scan button saves a PNG to the
 * device's Pictures folder, and the share, download and reset buttons are pressed in turn. Shares
 * are seen only in Console output, which the test sends to a StringWriter and gives back in
 * finally.
 */
using System;
using System.IO;
using RALLARIO;
using UnityEngine;
using Utils;
using Utils.UI;
using Vuforia;
using Xunit;
using Button = RALLARIO.ARSocialController.EButtonType;

namespace Tests
{
    /// <summary>
    /// The snapshot and ARSocialController in the "AR" scene.
    /// </summary>
    public class SocialTests
    {
        /// <summary>
        /// A capture with card 3 shown (offline, model on the device) reaches the social layer
        /// fitted to the frame, scan locked meanwhile; shares hand on its file and comment; download
        /// keeps it shown (reset waits for that save); reset goes back to scanning; a new capture
        /// drops the old photo and comment.
        /// </summary>
        [Fact]
        public void CaptureIsSharedKeptAndReset()
        {
            var nav = Host.OpenScan();
            string device = Application.persistentDataPath;
            // Copying the model first lets card 3 show it with no server, as no FtpServer is
            // started here.
            Host.CopyContent("Models/Tarjeta3.model");
            Application.internetReachability = NetworkReachability.NotReachable;
            // The value is discarded; only reading the property matters, so the listener is in
            // place before the capture's gallery save reports back.
            _ = UtilsListener.instance;
            var scan = Host.Find<UUIButton>("ButtonScan");
            var social = Host.Find<ARSocialController>("SocialView");
            Host.Find<ImageTargetBehaviour>("IT_Tarjeta3").CurrentStatus = TrackableBehaviour.Status.TRACKED;
            // Scan becomes interactable once the model is shown, so this wait covers the model
            // load.
            Assert.True(Host.RunUntil(() => scan.interactable));

            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            // n matches split the text into n + 1 pieces, so one mail line gives 2 pieces and a
            // count of 1.
            Func<string, int> count = text => log.ToString().Split(text).Length - 1;
            try
            {
                Assert.True(scan.Press());
                // A second press while capturing is not checked; the single PNG found below shows
                // it saved nothing.
                scan.Press();
                Assert.False(social.CanClick(Button.FACEBOOK));
                Assert.True(social.CanClick(Button.RESET));
                Assert.True(Host.RunUntil(() => nav.current.name == "SocialView"));
                string file = Assert.Single(Directory.GetFiles(Path.Combine(device, "Pictures"), "*.png"));
                // 137, 80, 78, 71 are the first four bytes of the PNG signature.
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file)[..4]);
                var photo = Host.Find<UUIRawImage>("ImagePhoto");
                Assert.Equal(new Vector2(450, 800), photo.rectTransform.sizeDelta);

                Host.Find<UUIInputField>("InputComment").text = "Hola";
                Assert.True(Host.Find<UUIButton>("ButtonFacebook").Press());
                Assert.True(Host.Find<UUIButton>("ButtonTweeter").Press());
                Assert.True(Host.Find<UUIButton>("ButtonMail").Press());
                // The second press comes before any frame, while MAIL is still locked, so the
                // count of mail lines stays 1.
                Host.Find<UUIButton>("ButtonMail").Press();
                Assert.False(social.CanClick(Button.MAIL));
                Engine.Frame(0.1f);
                Assert.True(social.CanClick(Button.MAIL));
                Assert.Contains("Facebook share of " + file + " with \"Hola\"", log.ToString());
                Assert.Contains("Twitter share of " + file + " with \"Hola\"", log.ToString());
                Assert.Equal(1, count("mail of " + file + " with \"Hola\""));
                // One save report so far, the capture's; the shares added none.
                Assert.Equal(1, count("OnSaveCompleted"));

                Assert.True(Host.Find<UUIButton>("ButtonDownload").Press());
                Assert.False(social.CanClick(Button.RESET));
                // Reset is locked while the download saves, so this press leaves the social layer
                // open.
                Host.Find<UUIButton>("ButtonReset").Press();
                Assert.Equal("SocialView", nav.current.name);
                // After the download save, Pictures still holds only the capture's file, and photo
                // and buttons are unchanged.
                Host.Run(1.5f);
                Assert.Equal(file, Assert.Single(Directory.GetFiles(Path.Combine(device, "Pictures"))));
                Assert.Equal("SocialView", nav.current.name);
                Assert.NotNull(photo.texture);
                Assert.True(social.CanClick(Button.FACEBOOK));

                Assert.True(Host.Find<UUIButton>("ButtonReset").Press());
                Assert.Equal("ScanView", nav.current.name);
                Assert.True(scan.Press());
                // A new capture starts with download locked and the comment emptied.
                Assert.False(social.CanClick(Button.DOWNLOAD));
                Assert.Equal(string.Empty, Host.Find<UUIInputField>("InputComment").text);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests writing
                // into this StringWriter.
                Console.SetOut(console);
            }
        }
    }
}
