using RALLARIO;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Utils.Culture;
using Utils.Platform.Android;
using Xunit;
using Refused = com.utils.nativeLib.features.permissions.PermissionHandler;

namespace Tests
{
    /// <summary>
    /// LanguageBehaviour and HomeController in the "Home_new" scene.
    /// </summary>
    public class HomeTests
    {
        /// <summary>
        /// A new device on the language layer, with the receiver of native answers the "Loader" scene leaves.
        /// </summary>
        static void NewHome()
        {
            Host.NewDevice("Home_new");
            new GameObject("UtilsListener").AddComponent<UtilsListener>();
            Host.Run(0.1f);
        }

        [Fact]
        public void LanguageButtonSelectsLanguageAndShowsHome()
        {
            NewHome();
            Assert.True(Host.Find<Button>("ButtonSlovenian").Press());
            Assert.Equal("Ni internetne povezave. Povežite se in poskusite znova.", LocalizationManager.instance.Get("HaveConnection"));
            Assert.Equal("Home", Host.Find<NavHandler>("Home").current.name);
        }

        /// <summary>
        /// Asked and granted through the plugin, then, granted already, with no answer to wait for.
        /// </summary>
        [Fact]
        public void ArButtonOpensArOnceCameraIsGranted()
        {
            NewHome();
            Host.Find<Button>("ButtonEnglish").Press();
            Host.Find<Button>("ButtonAR").Press();
            Assert.True(Host.RunUntil(() => Engine.sceneName == HomeController.SceneAR));
            Assert.True(PermissionManager.instance.IsPermissionGranted(Permission.CAMERA));

            GameObject.Find("UtilsListener").name = "Unreachable";
            Engine.LoadScene("Home_new");
            Host.Run(0.2f);
            Host.Find<Button>("ButtonEnglish").Press();
            Host.Find<Button>("ButtonAR").Press();
            Assert.True(Host.RunUntil(() => Engine.sceneName == HomeController.SceneAR));
        }

        [Fact]
        public void ArButtonStaysHomeWhenCameraRefused()
        {
            NewHome();
            Refused.refused.Add(Permission.CAMERA);
            Host.Find<Button>("ButtonEnglish").Press();
            Host.Find<Button>("ButtonAR").Press();
            Host.Run(1);
            Assert.Equal("Home_new", Engine.sceneName);
            Assert.Equal("Home", Host.Find<NavHandler>("Home").current.name);
        }
    }
}
