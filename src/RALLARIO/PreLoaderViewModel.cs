/*
 * Exposes a preloader's message text and footer visibility as observable properties and binds them
 * to the view's text and footer rect. Awake fetches the view and a PreLoader from the same
 * GameObject before calling Initialize. Each setter raises a change notification only when the
 * value actually changes.
 */
using Utils.UI;
using UnityEngine;

namespace RALLARIO
{
    public class PreLoaderViewModel : ObservableComponent
    {
        // CONTROLLER AND VIEW...
        PreLoader _controller;
        PreLoaderView _view;

        // PROPERTIES...
        string _dialog = string.Empty;
        /// <summary>
        /// The footer starts visible, so setting footerEnabled to true first raises nothing.
        /// </summary>
        bool _footerEnable = true;

        public PreLoaderViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Dialog property...
        /// </summary>
        public string dialog
        {
            set
            {
                if (_dialog != value)
                {
                    _dialog = value;
                    this.RaisePropertyChanged("dialog");
                }
            }
            get { return _dialog; }
        }

        /// <summary>
        /// Footer property...
        /// </summary>
        public bool footerEnabled
        {
            set
            {
                if (_footerEnable != value)
                {
                    _footerEnable = value;
                    this.RaisePropertyChanged("footerEnabled");
                }
            }
            get { return _footerEnable; }
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            //COMPONENTS...
            _controller = GetComponent<PreLoader>();
            _view = GetComponent<PreLoaderView>();

            // Initialize reads _view at once, so it must run after the lookups above.
            Initialize();
        }

        /// <summary>
        /// Initialize this instance...
        /// </summary>
        private void Initialize()
        {
            // BIND DIALOG...
            BindingManager.BindControl(_view.TextDialog, "text", this, "dialog");
            // BIND FOOTER...
            BindingManager.BindControl(_view.RectFooter, "isVisible", this, "footerEnabled");
        }
    }
}
