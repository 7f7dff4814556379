/*
 * An IGallery with no native calls. Opening only logs, and saving writes the PNG under a Gallery
 * folder and reports the path to UtilsListener.
 */
using System;
using UnityEngine;

namespace Utils.Media.Internal
{
    public class GalleryNull : IGallery
    {
        public void OpenFromGallery()
        {
            Debug.Log("Opening Gallery");
        }

        public void SaveToGallery(Texture2D picture, string withName = "")
        {
            // hh is the 12-hour hour, and withName is not used.
            string path = "Gallery/screenshot" + DateTime.Now.ToString("yyyy.MM.dd.hh.mm.ss") + ".png";
            Core.FileHelper.Write(path, picture.EncodeToPNG());
            UtilsListener.instance.OnSaveImageCompleted(path);
        }
    }
}
