using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// View for PreLoader.
    /// </summary>
    public class PreLoaderView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIText _textDialog = null;
        /// <summary>
        /// The footer's visibility follows footerEnabled, and the text follows dialog.
        /// </summary>
        [SerializeField]
        private UUIRect _rectFooter = null;

        /// <summary>
        /// The set of information.
        /// </summary>
        public UUIText TextDialog { get { return _textDialog; } }

        /// <summary>
        /// The rect transform for footer
        /// </summary>
        public UUIRect RectFooter { get { return _rectFooter; } }

    }
}
