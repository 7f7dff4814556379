using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// View for ARSocial.
    /// </summary>
    public class ARSocialView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIButton _buttonReset = null;
        /// <summary>
        /// All references come from the Inspector. Any left null makes ARSocialViewModel throw in
        /// Awake when it binds them.
        /// </summary>
        [SerializeField]
        private UUIButton _buttonDownload = null;
        [SerializeField]
        private UUIButton _buttonFacebook = null;
        [SerializeField]
        private UUIButton _buttonTweeter = null;
        [SerializeField]
        private UUIButton _buttonMail = null;

        [SerializeField]
        private UUIInputField _inputComment = null;
        [SerializeField]
        private UUIRawImage _imagePhoto = null;
        /// <summary>
        /// The photo is resized to fit inside this object's rect, so it must carry a RectTransform.
        /// </summary>
        [SerializeField]
        private GameObject _frame = null;

        /// <summary>
        /// Reset button...
        /// </summary>
        public UUIButton ButtonReset { get { return _buttonReset; } }

        /// <summary>
        /// Download button...
        /// </summary>
        public UUIButton ButtonDownload { get { return _buttonDownload; } }

        /// <summary>
        /// Facebook button...
        /// </summary>
        public UUIButton ButtonFacebook { get { return _buttonFacebook; } }

        /// <summary>
        /// Tweeter button...
        /// </summary>
        public UUIButton ButtonTweeter { get { return _buttonTweeter; } }

        /// <summary>
        /// Mail button...
        /// </summary>
        public UUIButton ButtonMail { get { return _buttonMail; } }

        /// <summary>
        /// Comment of photo...
        /// </summary>
        public UUIInputField InputComment { get { return _inputComment; } }

        /// <summary>
        /// Picture made by user...
        /// </summary>
        public UUIRawImage ImagePhoto { get { return _imagePhoto; } }

        /// <summary>
        /// Frame for the picture...
        /// </summary>
        public GameObject Frame { get { return _frame; } }
    }
}
