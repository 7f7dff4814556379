/*
 * Opens the native image picker and saves a texture as PNG in the media handler's storage
 * directory. The saved path is then passed back to the handler's RefreshMediaGallery.
 */
using System;
using UnityEngine;
using System.IO;

namespace Utils.Media.Internal
{
    public class GalleryAndroid : IGallery
    {
        AndroidJavaObject _plugin;

        public GalleryAndroid()
        {
            _plugin = AndroidNative.Plugin(AndroidNative.PLUGIN_MEDIA);
        }

        public void OpenFromGallery()
        {
            _plugin.Call("OpenMediaGallery", "image/*");
        }

        public void SaveToGallery(Texture2D picture, string withName = null)
        {
            string directory = _plugin.Call<string>("GetStorageDirectoryPath");
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            DateTime now = DateTime.Now;
            // Directory and name are joined with no separator. The default name's fields are not
            // zero-padded, so 9:07:04 becomes 974. A given withName is used as is, with no
            // extension added.
            string path = directory + (withName ?? string.Format("Screenshot-{0}-{1}-{2}-{3}{4}{5}.png", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second));
            File.WriteAllBytes(path, picture.EncodeToPNG());

            _plugin.Call("RefreshMediaGallery", path, "image/*");
        }

    }
}
