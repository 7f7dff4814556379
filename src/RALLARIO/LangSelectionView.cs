/*
 * Holds the language-selection screen's four buttons, assigned in the inspector. Each is exposed
 * through a read-only property that LangSelectionViewModel uses to bind a language command to that
 * button.
 */
using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// Each button field starts null unless assigned in the inspector, and the view model reads all
    /// four during its Awake.
    /// </summary>
    public class LangSelectionView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIButton _buttonEnglish = null;
        [SerializeField]
        private UUIButton _buttonSpanish = null;
        [SerializeField]
        private UUIButton _buttonSlovenian = null;
        [SerializeField]
        private UUIButton _buttonCroatian = null;

        /// <summary>
        /// English...
        /// </summary>
        public UUIButton ButtonEnglish { get { return _buttonEnglish; } }

        /// <summary>
        /// Spanish...
        /// </summary>
        public UUIButton ButtonSpanish { get { return _buttonSpanish; } }

        /// <summary>
        /// Slovenian...
        /// </summary>
        public UUIButton ButtonSlovenian { get { return _buttonSlovenian; } }

        /// <summary>
        /// Croatian...
        /// </summary>
        public UUIButton ButtonCroatian { get { return _buttonCroatian; } }
    }
}
