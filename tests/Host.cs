using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using RALLARIO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the host as example/ does: a fresh device (data folder, engine, permissions), the
    /// example's scenes, and frames run until something happens.
    /// </summary>
    public static class Host
    {
        public static string Root = FindRoot();

        /// <summary>
        /// A new install with an empty data folder; loads the scene when one is named.
        /// </summary>
        public static string NewDevice(string scene = null)
        {
            Engine.Reset();
            com.utils.nativeLib.features.permissions.PermissionHandler.Reset();
            Utils.Culture.LocalizationManager.instance.language = "en";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.persistentDataPath = Directory.CreateTempSubdirectory("device").FullName;
            Example.Scenes.Register();
            if (scene != null)
            {
                Engine.LoadScene(scene);
                Engine.Frame(0.1f);
            }
            return Application.persistentDataPath;
        }

        /// <summary>
        /// A local port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs frames of 0.1 s until the condition holds; false after seconds of real time.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                {
                    return false;
                }
                Thread.Sleep(5);
                Engine.Frame(0.1f);
            }
            return true;
        }

        /// <summary>
        /// Lets seconds of game time pass.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Engine.time + seconds;
            RunUntil(() => Engine.time >= end);
        }

        public static T Find<T>(string name) where T : Component
        {
            return Engine.objects.Where(o => o.name == name).Select(o => o.GetComponent<T>()).First(c => c != null);
        }

        /// <summary>
        /// Copies the example's content to the device, as a start-up fetch would.
        /// </summary>
        public static void CopyContent(params string[] files)
        {
            foreach (var file in files)
            {
                string dest = Path.Combine(Application.persistentDataPath, file);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(Path.Combine(Root, "example/content", file), dest, true);
            }
        }

        /// <summary>
        /// The AR scene with the start-up content on the device, once its scan layer is up.
        /// </summary>
        public static Utils.NavHandler OpenScan(string language = "en")
        {
            NewDevice("AR");
            CopyContent("Tracking/Tarjetas.xml", "Tracking/Tarjetas.dat", "Trivia.xml");
            Utils.Culture.LocalizationManager.instance.language = language;
            var nav = Find<Utils.NavHandler>("AR");
            Xunit.Assert.True(RunUntil(() => nav.current != null && nav.current.name == "ScanView"));
            Engine.Frame(0.1f);
            return nav;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "App.slnx")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>
    /// The content server: pyftpdlib on 127.0.0.1 serving a copy of example/content, with Globals
    /// pointed at it.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        readonly Process _process;
        public readonly string Folder = Directory.CreateTempSubdirectory("server").FullName;

        public FtpServer()
        {
            foreach (var file in Directory.GetFiles(Path.Combine(Host.Root, "example/content"), "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(Folder, Path.GetRelativePath(Path.Combine(Host.Root, "example/content"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest);
            }
            int port = Host.FreePort();
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d {1} -u {2} -P {3}", port, Folder, Globals.User, Globals.Password))
            {
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            Globals.Server = "ftp://127.0.0.1:" + port;
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 10)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Dispose();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
