using System;
using UnityEngine;
using Utils;
using Utils.Media.Internal;

namespace RALLARIO
{
    /// <summary>
    /// The photo taken and what can be done with it: keep it in the gallery or share it with a comment.
    /// </summary>
    public class ARSocialController : MonoBehaviour
    {
        public enum EButtonType
        {
            RESET,
            DOWNLOAD,
            FACEBOOK,
            TWEETER,
            MAIL
        }

        public Action onReset;

        // VIEW MODEL...
        private ARSocialViewModel _viewModel;

        // PHOTO...
        private string _photoFile;
        private bool _mailing;
        private bool _saving;

        void Awake()
        {
            _viewModel = GetComponent<ARSocialViewModel>();
        }

        void OnEnable()
        {
            UtilsListener.onSaveGalleryCompleted += OnSaveCompleted;
            UtilsListener.onMailCompleted += OnMailCompleted;
        }

        void OnDisable()
        {
            UtilsListener.onSaveGalleryCompleted -= OnSaveCompleted;
            UtilsListener.onMailCompleted -= OnMailCompleted;
        }

        /// <summary>
        /// No photo, empty comment.
        /// </summary>
        public void Clear()
        {
            _photoFile = null;
            _viewModel.photo = null;
            _viewModel.comment = string.Empty;
        }

        /// <summary>
        /// Shows the photo; a gallery save that brings none leaves the shown one (DOWNLOAD's save
        /// is over: the layer is pushed again right after).
        /// </summary>
        public void SetPhoto(Texture2D photo)
        {
            _saving = false;
            if (photo != null)
                _viewModel.photo = photo;
        }

        public void OnClicked(EButtonType type)
        {
            AndroidJavaObject social;
            switch (type)
            {
                case EButtonType.RESET:
                    onReset();
                    break;
                case EButtonType.DOWNLOAD:
                    _saving = true;
                    SingletonInstance<GalleryAndroid>.instance.SaveToGallery((Texture2D)_viewModel.photo, System.IO.Path.GetFileName(_photoFile));
                    break;
                case EButtonType.MAIL:
                    _mailing = true;
                    social = AndroidNative.Plugin(AndroidNative.PLUGIN_SOCIAL);
                    social.Call("SendMail", _photoFile, _viewModel.comment);
                    break;
                default:
                    social = AndroidNative.Plugin(AndroidNative.PLUGIN_SOCIAL);
                    social.Call(type == EButtonType.FACEBOOK ? "ShareOnFacebook" : "ShareOnTwitter", _photoFile, _viewModel.comment);
                    break;
            }
        }

        /// <summary>
        /// Reset and download not while DOWNLOAD's save runs (its end pushes this layer again); the
        /// rest once the photo is in the gallery, and mail once per answer.
        /// </summary>
        public bool CanClick(EButtonType type)
        {
            if (type == EButtonType.RESET)
                return !_saving;
            return _photoFile != null && _viewModel.photo != null && !(type == EButtonType.DOWNLOAD && _saving) && !(type == EButtonType.MAIL && _mailing);
        }

        void OnSaveCompleted(string path)
        {
            _photoFile = path;
        }

        void OnMailCompleted(string result)
        {
            _mailing = false;
        }
    }
}
