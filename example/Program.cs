using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Vuforia;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Plays the host's part: runs the frame loop in real time and takes the user's finger and
    /// camera as commands on standard input, one a line.
    /// </summary>
    public static class Program
    {
        const string Help = "commands: tap NAME | type NAME TEXT | found CARD | lost CARD | escape | pause | wait SECONDS | offline | online | refuse PERMISSION | show | quit";

        public static void Main(string[] args)
        {
            Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
            Directory.CreateDirectory(Application.persistentDataPath);
            Scenes.Register();
            Engine.LoadScene("Loader");
            Console.WriteLine(Help);

            var commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    commands.Add(line);
                }
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            var clock = Stopwatch.StartNew();
            double last = 0;
            float waitUntil = 0;
            while (!Engine.quitRequested && !(commands.IsCompleted && Engine.time >= waitUntil))
            {
                string command;
                if (Engine.time >= waitUntil && commands.TryTake(out command))
                {
                    waitUntil = Run(command.Trim(), waitUntil);
                }
                Thread.Sleep(33);
                double now = clock.Elapsed.TotalSeconds;
                Engine.Frame((float)(now - last));
                last = now;
            }
            // As the engine does at quit: every object is destroyed, so its scripts get OnDisable and OnDestroy.
            Engine.Reset();
        }

        /// <summary>
        /// Runs one command; gives the game time until which the next one waits.
        /// </summary>
        static float Run(string command, float waitUntil)
        {
            string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : string.Empty;
            string name = words.Length > 1 ? words[1] : string.Empty;
            try
            {
                switch (verb)
                {
                    case "":
                        break;
                    case "tap":
                        if (!Find<Button>(name).Press())
                            Console.WriteLine(name + " can't be tapped now");
                        break;
                    case "type":
                        Find<InputField>(name).text = words.Length > 2 ? words[2] : string.Empty;
                        break;
                    case "found":
                    case "lost":
                        var target = Object.FindObjectsOfType<ImageTargetBehaviour>().FirstOrDefault(t => t.TrackableName == name);
                        if (target == null)
                            throw new ArgumentException("no card " + name + " is tracked");
                        target.CurrentStatus = verb == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND;
                        break;
                    case "escape":
                        Engine.Press(KeyCode.Escape);
                        break;
                    case "pause":
                        Action<bool> pause = paused => Array.ForEach(Object.FindObjectsOfType<GameObject>(), go => go.SendMessage("OnApplicationPause", paused));
                        pause(true);
                        Engine.Post(() => pause(false));
                        break;
                    case "wait":
                        return Engine.time + float.Parse(name, System.Globalization.CultureInfo.InvariantCulture);
                    case "offline":
                    case "online":
                        Application.internetReachability = verb == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    case "refuse":
                        com.utils.nativeLib.features.permissions.PermissionHandler.refused.Add(name);
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        throw new ArgumentException("unknown command " + verb + "; " + Help);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            return waitUntil;
        }

        static T Find<T>(string name) where T : Component
        {
            var found = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
            if (found == null)
                throw new ArgumentException("no " + typeof(T).Name + " named " + name + " is shown");
            return found;
        }

        /// <summary>
        /// The navigation stack and what the screen on top shows.
        /// </summary>
        public static void Show()
        {
            Console.WriteLine("scene: " + Engine.sceneName);
            GameObject screen = null;
            foreach (var handler in Object.FindObjectsOfType<NavHandler>())
            {
                var stack = (List<NavLayer>)typeof(NavHandler).GetField("_navigation", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
                Console.WriteLine("navigation: " + string.Join(" > ", stack.Select(l => l.name)));
                screen = handler.current ? handler.current.gameObject : null;
            }
            var roots = screen != null ? new[] { screen } : Engine.objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToArray();
            foreach (var component in roots.SelectMany(r => r.GetComponentsInChildren<Component>()))
            {
                string line = component switch
                {
                    Button button => string.Format("button {0} \"{1}\" interactable: {2}{3}", button.name, button.GetComponentInChildren<Text>()?.text,
                        button.IsInteractable(), button.GetComponent<Image>()?.sprite is Sprite s ? " sprite: " + s.name : ""),
                    Text text when text.transform.parent?.GetComponent<Button>() == null => string.Format("text {0}: {1}", text.name, text.text),
                    Slider slider => string.Format("slider {0}: {1} of {2}", slider.name, slider.value, slider.maxValue),
                    InputField input => string.Format("input {0}: {1}", input.name, input.text),
                    RawImage raw when raw.texture != null => string.Format("image {0}: {1}x{2} shown at {3}", raw.name, raw.texture.width, raw.texture.height, raw.rectTransform.sizeDelta),
                    Image image when image.GetComponent<Button>() == null => "image " + image.name,
                    _ => null
                };
                if (line != null)
                    Console.WriteLine("  " + line);
            }
        }
    }
}
