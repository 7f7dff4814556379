/*
 * Holds inspector-assigned references to a scan screen's scan button, back button and spinner
 * image. It exposes each one through a read-only property, so other components can reach them
 * without replacing the references.
 */
using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    public class ARScanView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIButton _buttonScan;
        [SerializeField]
        private UUIButton _buttonBack;
        [SerializeField]
        private UUIImage _imageSpinner;

        /// <summary>
        /// ButtonScan.
        /// </summary>
        public UUIButton ButtonScan { get { return _buttonScan; } }
        /// <summary>
        /// BackButton.
        /// </summary>
        public UUIButton ButtonBack { get { return _buttonBack; } }
        /// <summary>
        /// Image spinner.
        /// </summary>
        public UUIImage ImageSpinner { get { return _imageSpinner; } }
    }
}
