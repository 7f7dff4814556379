/*
 * The contract for opening a picture from a gallery and saving a texture to it.
 */
using UnityEngine;

namespace Utils.Media.Internal
{
    public interface IGallery
    {
        void OpenFromGallery();

        void SaveToGallery(Texture2D picture, string withName);
    }
}
