using System.IO;
using RALLARIO;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 4: PreLoader and ContentController in the "Loader" scene.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FetchesAllContentThenLoadsHome()
        {
            using (var server = new FtpServer())
            {
                string device = Host.NewDevice("Loader");
                Assert.True(Host.RunUntil(() => Engine.sceneName == "Home_new"));
                Assert.True(File.Exists(Path.Combine(device, "Tracking/Tarjetas.xml")));
                Assert.True(File.Exists(Path.Combine(device, "Tracking/Tarjetas.dat")));
                Assert.True(File.Exists(Path.Combine(device, "Trivia.xml")));
            }
        }
    }
}
