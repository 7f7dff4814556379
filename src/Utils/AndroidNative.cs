/*
 * Gets one Java object per Android class name by calling that class's static getInstance through
 * Unity's JNI bridge, and caches it. Media and permission wrappers pass the readonly class names
 * below to Plugin.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils.Core;

namespace Utils
{
    public static class AndroidNative
    {
        public static readonly string PLUGIN_SOCIAL = "com.utils.nativeLib.features.social.SocialHandler";
        public static readonly string PLUGIN_MEDIA = "com.utils.nativeLib.features.media.MediaHandler";
        public static readonly string PLUGIN_PERMISSION = "com.utils.nativeLib.features.permissions.PermissionHandler";

        /// <summary>
        /// Keyed by Java class name. Entries are only added and never removed, and a null instance
        /// is not stored, so a failed lookup is tried again on the next call.
        /// </summary>
        static Dictionary<string, AndroidJavaObject> _plugins = new Dictionary<string, AndroidJavaObject>();

        public static AndroidJavaObject Plugin(string _pluginName)
        {
            AndroidJavaObject _instance = null;
            if (!_plugins.TryGetValue(_pluginName, out _instance))
            {
                var plugin = new AndroidJavaClass(_pluginName);
                if (plugin != null)
                {
                    // getInstance is called with no arguments. A null result is logged and
                    // returned without being cached.
                    _instance = plugin.CallStatic<AndroidJavaObject>("getInstance");
                    if (_instance == null)
                    {
                        Core.Logger.instance.LogError("Plugin " + _pluginName + " must be have getInstance() method");
                        return null;
                    }
                    else
                    {
                        _plugins.Add(_pluginName, _instance);
                    }
                }
                else
                {
                    Core.Logger.instance.LogError("Plugin " + _pluginName + "does not exist");
                }
            }
            return _instance;
        }
    }
}
