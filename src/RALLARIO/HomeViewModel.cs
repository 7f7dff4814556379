using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// Binds the AR button to the controller's OnAllowCamera. _controller comes from the Inspector
    /// and must be assigned before Awake, because building the delegate from a null reference
    /// throws.
    /// </summary>
    public class HomeViewModel : ObservableComponent
    {
        // ENGINE...
        [SerializeField]
        private HomeController _controller;     // * controls transitions and logic for AR process.
        
        // COMMANDS...
        private RelayCommand _commandAR;

        // VIEW...
        private HomeView _view;
        
        public HomeViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _view = GetComponent<HomeView>();

            // INIZIALIZE COMMANDS AND BINDINGS...
            Initialize();
        }

        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // BIND COMMANDS...
            _commandAR = new RelayCommand(
            execute: _controller.OnAllowCamera
            );

            // BIND BUTTONS...
            BindingManager.BindCommand(_view.ButtonAR.onClick, _commandAR);  
        }
    }
}
