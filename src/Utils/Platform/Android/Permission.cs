/*
 * Android permission names kept as string fields for PermissionManager, whose RequestPermission
 * and IsPermissionGranted forward them unchanged to the native handler. For example, CAMERA sends
 * "android.permission.CAMERA" to GrantPermission. Each field name equals the last dotted segment
 * of its value, and fields are sorted alphabetically from ACCESS_ to GET_. They are static
 * readonly rather than const, so they are read at run time and cannot be used as switch case
 * labels or attribute arguments.
 */
using UnityEngine;

namespace Utils.Platform.Android
{
    public class Permission
    {
        /// <summary>
        /// The ACCESS_ entries cover location, network, Wi-Fi and system-state names. They share
        /// the android.permission. prefix with every field except ADD_VOICEMAIL.
        /// </summary>
        public static readonly string ACCESS_CHECKIN_PROPERTIES = "android.permission.ACCESS_CHECKIN_PROPERTIES";
        public static readonly string ACCESS_COARSE_LOCATION = "android.permission.ACCESS_COARSE_LOCATION";
        public static readonly string ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
        public static readonly string ACCESS_LOCATION_EXTRA_COMMANDS = "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS";
        public static readonly string ACCESS_MOCK_LOCATION = "android.permission.ACCESS_MOCK_LOCATION";
        public static readonly string ACCESS_NETWORK_STATE = "android.permission.ACCESS_NETWORK_STATE";
        public static readonly string ACCESS_SURFACE_FLINGER = "android.permission.ACCESS_SURFACE_FLINGER";
        public static readonly string ACCESS_WIFI_STATE = "android.permission.ACCESS_WIFI_STATE";

        public static readonly string ACCOUNT_MANAGER = "android.permission.ACCOUNT_MANAGER";

        /// <summary>
        /// This one uses the com.android.voicemail.permission. prefix. Building a name by putting
        /// android.permission. before a field name would give a different string here.
        /// </summary>
        public static readonly string ADD_VOICEMAIL = "com.android.voicemail.permission.ADD_VOICEMAIL";

        public static readonly string AUTHENTICATE_ACCOUNTS = "android.permission.AUTHENTICATE_ACCOUNTS";

        public static readonly string BATTERY_STATS = "android.permission.BATTERY_STATS";

        /// <summary>
        /// The BIND_ group has fourteen fields, each named after what it binds to, e.g.
        /// BIND_VPN_SERVICE ends in VPN_SERVICE.
        /// </summary>
        public static readonly string BIND_ACCESSIBILITY_SERVICE = "android.permission.BIND_ACCESSIBILITY_SERVICE";
        public static readonly string BIND_APPWIDGET = "android.permission.BIND_APPWIDGET";
        public static readonly string BIND_DEVICE_ADMIN = "android.permission.BIND_DEVICE_ADMIN";
        public static readonly string BIND_DREAM_SERVICE = "android.permission.BIND_DREAM_SERVICE";
        public static readonly string BIND_INPUT_METHOD = "android.permission.BIND_INPUT_METHOD";
        public static readonly string BIND_NFC_SERVICE = "android.permission.BIND_NFC_SERVICE";
        public static readonly string BIND_NOTIFICATION_LISTENER_SERVICE = "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE";
        public static readonly string BIND_PRINT_SERVICE = "android.permission.BIND_PRINT_SERVICE";
        public static readonly string BIND_REMOTEVIEWS = "android.permission.BIND_REMOTEVIEWS";
        public static readonly string BIND_TEXT_SERVICE = "android.permission.BIND_TEXT_SERVICE";
        public static readonly string BIND_TV_INPUT = "android.permission.BIND_TV_INPUT";
        public static readonly string BIND_VOICE_INTERACTION = "android.permission.BIND_VOICE_INTERACTION";
        public static readonly string BIND_VPN_SERVICE = "android.permission.BIND_VPN_SERVICE";
        public static readonly string BIND_WALLPAPER = "android.permission.BIND_WALLPAPER";

        /// <summary>
        /// The three Bluetooth levels sit together: BLUETOOTH, BLUETOOTH_ADMIN and
        /// BLUETOOTH_PRIVILEGED.
        /// </summary>
        public static readonly string BLUETOOTH = "android.permission.BLUETOOTH";
        public static readonly string BLUETOOTH_ADMIN = "android.permission.BLUETOOTH_ADMIN";
        public static readonly string BLUETOOTH_PRIVILEGED = "android.permission.BLUETOOTH_PRIVILEGED";

        public static readonly string BODY_SENSORS = "android.permission.BODY_SENSORS";

        public static readonly string BRICK = "android.permission.BRICK";

        /// <summary>
        /// The BROADCAST_ names cover package removal, SMS, sticky and WAP push broadcasts.
        /// </summary>
        public static readonly string BROADCAST_PACKAGE_REMOVED = "android.permission.BROADCAST_PACKAGE_REMOVED";
        public static readonly string BROADCAST_SMS = "android.permission.BROADCAST_SMS";
        public static readonly string BROADCAST_STICKY = "android.permission.BROADCAST_STICKY";
        public static readonly string BROADCAST_WAP_PUSH = "android.permission.BROADCAST_WAP_PUSH";

        /// <summary>
        /// The C block runs from CALL_PHONE through CONTROL_LOCATION_UPDATES and includes three
        /// CAPTURE_ output names and five CHANGE_ state names.
        /// </summary>
        public static readonly string CALL_PHONE = "android.permission.CALL_PHONE";
        public static readonly string CALL_PRIVILEGED = "android.permission.CALL_PRIVILEGED";
        public static readonly string CAMERA = "android.permission.CAMERA";
        public static readonly string CAPTURE_AUDIO_OUTPUT = "android.permission.CAPTURE_AUDIO_OUTPUT";
        public static readonly string CAPTURE_SECURE_VIDEO_OUTPUT = "android.permission.CAPTURE_SECURE_VIDEO_OUTPUT";
        public static readonly string CAPTURE_VIDEO_OUTPUT = "android.permission.CAPTURE_VIDEO_OUTPUT";
        public static readonly string CHANGE_COMPONENT_ENABLED_STATE = "android.permission.CHANGE_COMPONENT_ENABLED_STATE";
        public static readonly string CHANGE_CONFIGURATION = "android.permission.CHANGE_CONFIGURATION";
        public static readonly string CHANGE_NETWORK_STATE = "android.permission.CHANGE_NETWORK_STATE";
        public static readonly string CHANGE_WIFI_MULTICAST_STATE = "android.permission.CHANGE_WIFI_MULTICAST_STATE";
        public static readonly string CHANGE_WIFI_STATE = "android.permission.CHANGE_WIFI_STATE";
        public static readonly string CLEAR_APP_CACHE = "android.permission.CLEAR_APP_CACHE";
        public static readonly string CLEAR_APP_USER_DATA = "android.permission.CLEAR_APP_USER_DATA";
        public static readonly string CONTROL_LOCATION_UPDATES = "android.permission.CONTROL_LOCATION_UPDATES";

        /// <summary>
        /// A new permission goes in as one more field holding its exact manifest string, placed in
        /// alphabetical order. No other list has to change, since callers pass the string itself.
        /// </summary>
        public static readonly string DELETE_CACHE_FILES = "android.permission.DELETE_CACHE_FILES";
        public static readonly string DELETE_PACKAGES = "android.permission.DELETE_PACKAGES";
        public static readonly string DEVICE_POWER = "android.permission.DEVICE_POWER";
        public static readonly string DIAGNOSTIC = "android.permission.DIAGNOSTIC";
        public static readonly string DISABLE_KEYGUARD = "android.permission.DISABLE_KEYGUARD";
        public static readonly string DUMP = "android.permission.DUMP";

        public static readonly string EXPAND_STATUS_BAR = "android.permission.EXPAND_STATUS_BAR";
        public static readonly string FACTORY_TEST = "android.permission.FACTORY_TEST";

        public static readonly string FLASHLIGHT = "android.permission.FLASHLIGHT";
        public static readonly string FORCE_BACK = "android.permission.FORCE_BACK";

        /// <summary>
        /// GET_ACCOUNTS and GET_PACKAGE_SIZE end the alphabetical run.
        /// </summary>
        public static readonly string GET_ACCOUNTS = "android.permission.GET_ACCOUNTS";
        public static readonly string GET_PACKAGE_SIZE = "android.permission.GET_PACKAGE_SIZE";
    }
}
