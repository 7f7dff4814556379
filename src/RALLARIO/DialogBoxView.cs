using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// View for DialogBox.
    /// </summary>
    public class DialogBoxView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIText _textDialog = null;
        [SerializeField]
        private UUIButton _buttonLeft = null;
        /// <summary>
        /// These are Inspector references. ButtonLeft fires onClickLeft and ButtonRight fires
        /// onClickRight, and each button has its own bound label.
        /// </summary>
        [SerializeField]
        private UUIButton _buttonRight = null;

        /// <summary>
        /// The set of information.
        /// </summary>
        public UUIText TextDialog { get { return _textDialog; } }

        /// <summary>
        /// The left button.
        /// </summary>
        public UUIButton ButtonLeft { get { return _buttonLeft; } }

        /// <summary>
        /// The right button.
        /// </summary>
        public UUIButton ButtonRight { get { return _buttonRight; } }
    }
}
