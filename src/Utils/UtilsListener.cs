/*
 * Receives completion callbacks as string messages and rebroadcasts them through static events, so
 * subscribers need no reference to the instance. Each handler logs its name, then forwards the
 * string unchanged.
 */
using Utils;
using System;

namespace Utils
{
	public class UtilsListener : SingletonObject<UtilsListener>
    {

        public static event Action<string> onMailCompleted;
        public static event Action<string> onOpenGalleryCompleted;
		public static event Action<string> onSaveGalleryCompleted;
        public static event Action<string> onRequestPermissionCompleted;

        private void Awake()
		{
			// Keeps the listener object alive across scene loads.
			DontDestroyOnLoad(this.gameObject);
		}

        public void OnMailCompleted(string reqCode)
        {
            UnityEngine.Debug.Log("OnMailCompleted");
            // The null check skips the call when nothing is subscribed.
            if (onMailCompleted != null)
            {
                onMailCompleted(reqCode);
            }
        }   

		public void OnLoadImageCompleted(string path)
		{
			UnityEngine.Debug.Log("OnLoadImageCompleted");
			// Load-image results are raised on onOpenGalleryCompleted, not an event named for
			// loading.
			if (onOpenGalleryCompleted != null)
			{
				onOpenGalleryCompleted(path);
			}
		}   

		public void OnSaveImageCompleted(string path)
		{
			UnityEngine.Debug.Log("OnSaveImageCompleted");
			if (onSaveGalleryCompleted != null)
			{
				onSaveGalleryCompleted(path);
			}
		}
        public void OnRequestPermissionCompleted(string result)
        {
            UnityEngine.Debug.Log("OnRequestPermissionCompleted");
            if (onRequestPermissionCompleted != null)
            {
                onRequestPermissionCompleted(result);
            }
        }
    }
}
