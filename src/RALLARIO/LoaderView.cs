using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// View for Loader.
    /// </summary>
    public class LoaderView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        UUISlider   _sliderLoading  = null;
        /// <summary>
        /// The slider's value, maximum, snapping and visibility are all driven by LoaderViewModel
        /// bindings.
        /// </summary>
        [SerializeField]
        UUIText     _textLoading    = null;
        
        /// <summary>
        /// Slider reference...
        /// </summary>
        public UUISlider    SliderLoader { get { return _sliderLoading; } }
        /// <summary>
        /// Text reference...
        /// </summary>
        public UUIText      TextLoading { get { return _textLoading; } }
    }
}
