/*
 * Holds the home screen's single AR button and exposes it read-only for HomeViewModel to bind.
 */
using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    public class HomeView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private UUIButton _buttonAR = null;


        /// <summary>
        /// AR button reference...
        /// </summary>
        public UUIButton ButtonAR { get { return _buttonAR; } }

    }
}
