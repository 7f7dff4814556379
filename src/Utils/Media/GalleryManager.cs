/*
 * Binds the SingletonInstance base to GalleryAndroid and adds no members.
 */
using UnityEngine;
using Utils.Media.Internal;

namespace Utils.Media
{
    public class GalleryManager : SingletonInstance<GalleryAndroid>
    {

    }
}
