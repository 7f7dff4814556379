/*
 * Forwards permission requests and checks to the native permission handler, which is fetched from
 * AndroidNative on first use and kept in _plugin.
 */
using UnityEngine;

namespace Utils.Platform.Android
{
    public class PermissionManager : Singleton<PermissionManager>
    {
        AndroidJavaObject _plugin;

        AndroidJavaObject Plugin
        {
            get
            {
                // If AndroidNative.Plugin returns null, _plugin stays null and the lookup runs
                // again on the next access.
                return (_plugin == null) ? (_plugin = AndroidNative.Plugin(AndroidNative.PLUGIN_PERMISSION)) : _plugin;
            }
        }

        public void RequestPermission(string permission)
        {
            Plugin.Call("GrantPermission", permission);
        }

        public bool IsPermissionGranted(string permission)
        {
            // Returns the native handler's bool result directly.
            return Plugin.Call<bool>("IsPermissionGranted", permission);
        }
    }
}
