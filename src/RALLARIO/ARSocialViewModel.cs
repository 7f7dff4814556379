/*
 * Connects the social-sharing view's five buttons, comment field and photo image to its
 * controller. Awake looks up the view and the controller on the same GameObject and then runs
 * Initialize. Initialize wraps each button in a RelayCommand that calls the controller's OnClicked
 * with a matching button type and asks CanClick whether it may run. The photo property is bound to
 * the view image's texture, and pb_Format resizes that image to fit its frame when the binding
 * converts the value.
 */
using Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RALLARIO
{
    /// <summary>
    /// View Model for ARSocial View
    /// </summary>
    public class ARSocialViewModel : ObservableComponent
    {
        // COMMANDS...
        private RelayCommand _commandReset;
        private RelayCommand _commandDownload;
        private RelayCommand _commandFacebook;
        private RelayCommand _commandTweeter;
        private RelayCommand _commandMail;
        
        // VIEW & CONTROLLER...
        private ARSocialView _view;
        /// <summary>
        /// Gets every button click, but the lambdas in Initialize only read this field when a
        /// command runs or is queried, not when the command is built.
        /// </summary>
        private ARSocialController _controller;

        // PROPERTIES...
        private Texture _photo;

        public ARSocialViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Photo property...
        /// </summary>
        public Texture photo
        {
            set
            { 
                // Setting the same texture again raises no notification, so the binding is not
                // triggered for it.
                if (_photo != value)
                {
                    _photo = value;
                    this.RaisePropertyChanged("photo");
                }
            }
            get { return _photo; }
        }
        
        /// <summary>
        /// Comment property...
        /// </summary>
        public string comment
        {
            // The comment is not stored here: the text lives in the view's input field, and
            // setting it raises no notification.
            set { _view.InputComment.text = value; }
            get { return _view.InputComment.text; }
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _view = GetComponent<ARSocialView>();
            // Initialize reads _view at once, so both lookups must come before it.
            _controller = GetComponent<ARSocialController>();

            // INITIALIZATE COMMANDS AND BINDINGS...
            Initialize();
        }

        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // COMMANDS...

            _commandReset = new RelayCommand(
            execute: () =>
            {
                _controller.OnClicked(ARSocialController.EButtonType.RESET);
            },
            canexecute: () =>
            {
                // Can-execute is asked separately from execution, so the controller decides for
                // each button type whether a click may run.
                return _controller.CanClick(ARSocialController.EButtonType.RESET);  
            });

            _commandDownload = new RelayCommand(
            execute: () =>
            {
                _controller.OnClicked(ARSocialController.EButtonType.DOWNLOAD);
            },
            canexecute: () =>
            {
                return _controller.CanClick(ARSocialController.EButtonType.DOWNLOAD);               
            });

            _commandFacebook = new RelayCommand(
            execute: () =>
            {
                _controller.OnClicked(ARSocialController.EButtonType.FACEBOOK);
            },
            canexecute: () =>
            {
                return _controller.CanClick(ARSocialController.EButtonType.FACEBOOK);
            });

            _commandTweeter = new RelayCommand(
            execute: () =>
            {
                _controller.OnClicked(ARSocialController.EButtonType.TWEETER);
            },
            canexecute: () =>
            {
                return _controller.CanClick(ARSocialController.EButtonType.TWEETER);                
            });

            _commandMail = new RelayCommand(
            execute: () =>
            {
                _controller.OnClicked(ARSocialController.EButtonType.MAIL);
            },
            canexecute: () =>
            {
                return _controller.CanClick(ARSocialController.EButtonType.MAIL);                
            });

            // BIND COMMANDS...
            BindingManager.BindCommand( _view.ButtonReset.onClick, _commandReset);
            BindingManager.BindCommand( _view.ButtonDownload.onClick, _commandDownload); 
            BindingManager.BindCommand( _view.ButtonFacebook.onClick, _commandFacebook); 
            BindingManager.BindCommand( _view.ButtonTweeter.onClick, _commandTweeter); 
            BindingManager.BindCommand( _view.ButtonMail.onClick, _commandMail);

            // BIND IMAGE...
            var binding = BindingManager.BindControl(_view.ImagePhoto, "texture", this, "photo");
            // Format runs when the bound photo is converted for the image, and pb_Format uses that
            // moment to resize the image.
            binding.Format += new ConvertEventHandler(pb_Format);
        }

        /// <summary>
        /// Draw event for image.
        /// </summary>
        void pb_Format(object sender, ConvertEventArgs e)
        {
            // Only conversions aimed at a Texture target are handled, and e.Value is never
            // replaced, so the texture itself passes through unchanged.
            if (e.DesiredType.Name == "Texture")
            {
                Texture2D image = (Texture2D)e.Value;
                // A null photo skips the resize and keeps the image's previous size.
                if (image != null)
                {
                    // GET WIDTH AND HEIGHT OF IMAGE...
                    float width = image.width;
                    // Both sides are later multiplied by the same fit factor, which keeps the
                    // aspect ratio. For example, an 800 by 600 photo with a factor of 0.5 becomes
                    // 400 by 300.
                    float height = image.height;
                    
                    // OBTAIN PARENT FRAME...
                    RectTransform frame = _view.Frame.transform.GetComponent<RectTransform>();
                    // ADAPT IMAGE TO FRAME...
                    float sizeFilter = Utils.Math.FitMultiplier(width, height, frame.rect.width, frame.rect.height);
                    // CALCULATE FINAL SIZE...
                    Vector2 size = new Vector2(width * sizeFilter, height * sizeFilter);

                    // APPLY CHANGES...
                    _view.ImagePhoto.rectTransform.sizeDelta = size;
                }
            }
        }
    }
}
