// Stand-in for the app's native Android library (not its code): the Java classes that
// Utils/AndroidNative.cs names, written from the calls the app makes. Answers go back the way the
// Java side sends them, as a message to the "UtilsListener" object on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.utils.nativeLib.features.media
{
    /// <summary>
    /// The device's picture gallery: a folder under persistentDataPath.
    /// </summary>
    public class MediaHandler
    {
        static readonly MediaHandler _instance = new MediaHandler();

        public static MediaHandler getInstance()
        {
            return _instance;
        }

        public string GetStorageDirectoryPath()
        {
            return Path.Combine(Application.persistentDataPath, "Pictures") + Path.DirectorySeparatorChar;
        }

        public void RefreshMediaGallery(string path, string mimeType)
        {
            Native.Send("OnSaveImageCompleted", path);
        }

        public void OpenMediaGallery(string mimeType)
        {
            var newest = new DirectoryInfo(GetStorageDirectoryPath()).GetFiles().OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
            Native.Send("OnLoadImageCompleted", newest?.FullName);
        }
    }
}

namespace com.utils.nativeLib.features.permissions
{
    /// <summary>
    /// Run-time permissions: a request is granted unless the host has said the user refuses it.
    /// </summary>
    public class PermissionHandler
    {
        static readonly PermissionHandler _instance = new PermissionHandler();
        readonly HashSet<string> _granted = new HashSet<string>();

        /// <summary>
        /// Permissions the user refuses when asked (set by the host).
        /// </summary>
        public static readonly HashSet<string> refused = new HashSet<string>();

        public static PermissionHandler getInstance()
        {
            return _instance;
        }

        public void GrantPermission(string permission)
        {
            if (!refused.Contains(permission))
            {
                _granted.Add(permission);
            }
            Native.Send("OnRequestPermissionCompleted", IsPermissionGranted(permission).ToString());
        }

        public bool IsPermissionGranted(string permission)
        {
            return _granted.Contains(permission);
        }

        /// <summary>
        /// A new install: nothing granted, nothing refused.
        /// </summary>
        public static void Reset()
        {
            _instance._granted.Clear();
            refused.Clear();
        }
    }
}

namespace com.utils.nativeLib.features.social
{
    /// <summary>
    /// Sharing opens another app on a phone; here what it was given goes to the log.
    /// </summary>
    public class SocialHandler
    {
        static readonly SocialHandler _instance = new SocialHandler();

        public static SocialHandler getInstance()
        {
            return _instance;
        }

        public void ShareOnFacebook(string file, string text)
        {
            Debug.Log(string.Format("SocialHandler: Facebook share of {0} with \"{1}\"", file, text));
        }

        public void ShareOnTwitter(string file, string text)
        {
            Debug.Log(string.Format("SocialHandler: Twitter share of {0} with \"{1}\"", file, text));
        }

        public void SendMail(string file, string text)
        {
            Debug.Log(string.Format("SocialHandler: mail of {0} with \"{1}\"", file, text));
            Native.Send("OnMailCompleted", "0");
        }
    }
}

namespace UnityEngine
{
    static class Native
    {
        /// <summary>
        /// What the Java side's UnitySendMessage does: reaches the named object on the main thread.
        /// </summary>
        internal static void Send(string method, string arg)
        {
            Engine.Post(() => GameObject.Find("UtilsListener").SendMessage(method, arg));
        }
    }
}
