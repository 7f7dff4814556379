/*
 * Binds a two-button dialog view to text properties and to callbacks on a DialogBoxController.
 * Awake fetches the controller and view from the same GameObject and calls Initialize. Initialize
 * creates one RelayCommand per button and binds the dialog text and both button labels to the
 * dialog, rightLabel and leftLabel properties. Each setter raises a change notification only when
 * the new string differs from the stored one.
 */
using Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RALLARIO
{
    /// <summary>
    /// View Model for DialogBox View.
    /// </summary>
    public class DialogBoxViewModel : ObservableComponent
    {
        // CONTROLLER AND VIEW...
        private DialogBoxController _controller;
        private DialogBoxView _view;

        // COMMANDS...
        private RelayCommand _commandLeft;
        private RelayCommand _commandRight;

        // PROPERTIES...
        private string _dialog = string.Empty;
        /// <summary>
        /// Both labels start as null, unlike the dialog text, which starts empty.
        /// </summary>
        private string _rightLabel;
        private string _leftLabel;

        public DialogBoxViewModel()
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
        /// RightLabel property...
        /// </summary>
        public string rightLabel
        {
            set 
            {
                if (_rightLabel != value)
                {
                    _rightLabel = value;
                    this.RaisePropertyChanged("rightLabel"); 
                }
            }
            get { return _rightLabel; }
        }


        /// <summary>
        /// LeftLabel property...
        /// </summary>
        public string leftLabel
        {
            set
            {
                if (_leftLabel != value)
                {
                    _leftLabel = value;
                    this.RaisePropertyChanged("leftLabel");
                }
            }
            get { return _leftLabel; }
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _controller = GetComponent<DialogBoxController>();
            // Initialize reads _view right away, so both lookups must run before it.
            _view = GetComponent<DialogBoxView>();

            // INIZIALIZE COMMANDS AND BINDINGS...
            Initialize();
        }


        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // BIND COMMANDS...
            _commandLeft = new RelayCommand(
            execute: () =>
            {
                // The callback is read when the button is clicked, not when the command is built,
                // so the controller can assign or replace it after Awake. If no callback is
                // assigned, the click does nothing.
                if (_controller.onClickLeft != null)
                    _controller.onClickLeft();
            });

            _commandRight = new RelayCommand(
            execute: () =>
            {
                if (_controller.onClickRight != null)
                _controller.onClickRight();            
            });

            BindingManager.BindCommand(_view.ButtonLeft.onClick, _commandLeft);
            BindingManager.BindCommand(_view.ButtonRight.onClick, _commandRight);

            // BIND TEXTS...
            BindingManager.BindControl(_view.TextDialog, "text", this, "dialog");
            // Each label property is bound to the button on the same side, so swapping the
            // property names here would swap the captions.
            BindingManager.BindControl(_view.ButtonRight, "label", this, "rightLabel");
            BindingManager.BindControl(_view.ButtonLeft, "label", this, "leftLabel");
        }
    }
}
