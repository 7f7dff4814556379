using UnityEngine;
using Utils;
using Utils.Platform.Android;

namespace RALLARIO
{
    /// <summary>
    /// Opens the AR scene once the camera may be used, asking for it first when needed.
    /// </summary>
    public class HomeController : MonoBehaviour
    {
        public const string SceneAR = "AR";

        public void OnAllowCamera()
        {
            if (PermissionManager.instance.IsPermissionGranted(Permission.CAMERA))
            {
                Application.LoadLevel(SceneAR);
                return;
            }
            UtilsListener.onRequestPermissionCompleted += OnPermissionCompleted;
            PermissionManager.instance.RequestPermission(Permission.CAMERA);
        }

        /// <summary>
        /// Refused, the user stays on Home.
        /// </summary>
        void OnPermissionCompleted(string result)
        {
            UtilsListener.onRequestPermissionCompleted -= OnPermissionCompleted;
            if (PermissionManager.instance.IsPermissionGranted(Permission.CAMERA))
            {
                Application.LoadLevel(SceneAR);
            }
        }
    }
}
