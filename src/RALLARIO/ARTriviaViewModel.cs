using Utils;
using Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RALLARIO
{
    /// <summary>
    /// View Model for ARTrivia View.
    /// </summary>
    public class ARTriviaViewModel : ObservableComponent
    {
        // SPRITES...
        public Sprite _pasiveSprite;
        /// <summary>
        /// _pasiveSprite marks every button that matches neither index. The right and wrong sprites
        /// mark the matching button.
        /// </summary>
        public Sprite _rightSprite;
        public Sprite _wrongSprite;

        // VIEW AND CONTROLLER...
        private ARTriviaView _view;
        private ARTriviaController _controller;

        // COMMANDS...
        private RelayCommand _commandA;
        private RelayCommand _commandB;
        private RelayCommand _commandC;

        // PROPERTIES...
        private int _right = -1;
        /// <summary>
        /// -1 matches none of the button indices 0 to 2, so every button starts passive.
        /// </summary>
        private int _wrong = -1;

        public ARTriviaViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Trivia property...
        /// </summary>
        public string trivia
        {
            // Setting a new question clears both marks, so answer marks must be set after the
            // trivia text.
            set { _view.TextTrivia.text = value; ResetButtons(); }
            get { return _view.TextTrivia.text; }
        }

        /// <summary>
        /// ResponseA property...
        /// </summary>
        public string responseA
        {
            // The answer properties are write-only. Labels are pushed to the buttons and never
            // read back.
            set { _view.ButtonA.label = value; }
        }

        /// <summary>
        /// ResponseB property...
        /// </summary>
        public string responseB
        {
            set { _view.ButtonB.label = value; }
        }

        /// <summary>
        /// ResponseC property...
        /// </summary>
        public string responseC
        {
            set { _view.ButtonC.label = value; }
        }

        /// <summary>
        /// Right answer property...
        /// </summary>
        public int right
        {
            get { return _right; }
            set 
            { 
                // Assigning the same value raises nothing, so marking the same index again does
                // not redraw the sprites.
                if (_right != value)
                {
                    _right = value;
                    RaisePropertyChanged("right");
                }
            }
        }

        /// <summary>
        /// Wrong answer property...
        /// </summary>
        public int wrong
        {
            get { return _wrong; }
            set
            {
                if (_wrong != value)
                {
                    _wrong = value;
                    RaisePropertyChanged("wrong");
                }
            }
        }

        /// <summary>
        /// Reset buttons values...
        /// </summary>
        public void ResetButtons()
        {
            // This goes through the setters so the bound sprites are notified. Writing the fields
            // directly would leave the old marks shown.
            right = -1;
            wrong = -1;
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _view = GetComponent<ARTriviaView>();
            _controller = GetComponent<ARTriviaController>();

            // INIZIALIZE COMMANDS AND BINDINGS...
            Initialize();
        }

        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // BIND STATES TO LABELS...
            var bindingA = BindingManager.BindControl(_view.ButtonA, "sprite", this, "right");
            bindingA.Format += new ConvertEventHandler(ARFormat);
            var bindingB = BindingManager.BindControl(_view.ButtonB, "sprite", this, "right");
            bindingB.Format += new ConvertEventHandler(BRFormat);
            var bindingC = BindingManager.BindControl(_view.ButtonC, "sprite", this, "right");
            bindingC.Format += new ConvertEventHandler(CRFormat);

            // Each button carries a right binding and a wrong binding on the same sprite property.
            // Each formatter turns a button that neither index matches into the passive sprite.
            var bindingW1 = BindingManager.BindControl(_view.ButtonA, "sprite", this, "wrong");
            bindingW1.Format += new ConvertEventHandler(AWFormat);
            var bindingW2 = BindingManager.BindControl(_view.ButtonB, "sprite", this, "wrong");
            bindingW2.Format += new ConvertEventHandler(BWFormat);
            var bindingW3 = BindingManager.BindControl(_view.ButtonC, "sprite", this, "wrong");
            bindingW3.Format += new ConvertEventHandler(CWFormat);

            // BIND COMMANDS...
            _commandA = new RelayCommand(
            execute: () =>
            {
                // Indices 0, 1 and 2 must match the ones used by the sprite formatters. The
                // canexecute delegate is built from _controller, so _controller must be set before
                // Initialize or creating the delegate throws.
                _controller.OnClick(0);
            },
            canexecute: _controller.IsInteractable);

            _commandB = new RelayCommand(
            execute: () =>
            {
                _controller.OnClick(1);
            },
            canexecute: _controller.IsInteractable);

            _commandC = new RelayCommand(
            execute: () =>
            {
                _controller.OnClick(2);
            },
            canexecute: _controller.IsInteractable);
            
            BindingManager.BindCommand(_view.ButtonA.onClick, _commandA);
            BindingManager.BindCommand(_view.ButtonB.onClick, _commandB);
            BindingManager.BindCommand(_view.ButtonC.onClick, _commandC);
        }

        #region BIND EVENTS...

        /// <summary>
        /// Change the asset to show...
        /// </summary>
        private void ChangeSpriteFor(ConvertEventArgs e, int n, bool right)
        {
            // Only a Sprite target is converted. Other types keep the raw index.
            if (e.DesiredType.Name == "Sprite")
            {
                Sprite image = _pasiveSprite;
                // A button that the other index marks keeps that mark, so a right and a wrong
                // answer can be shown together.
                if ((right ? _wrong : _right) == n)
                    image = right ? _wrongSprite : _rightSprite;
                // The bound value is unboxed as an int. For example, right = 1 gives button B the
                // right sprite.
                if ((int)e.Value == n)
                    image = right ? _rightSprite : _wrongSprite;
                e.Value = image;
            }
        } 

        /// <summary>
        /// Draw event for right answer...
        /// </summary>
        void ARFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 0, true);
        } 

        void BRFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 1, true);
        }

        void CRFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 2, true);
        } 
        
        void AWFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 0, false);
        } 

        void BWFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 1, false);
        }

        void CWFormat(object sender, ConvertEventArgs e)
        {
            ChangeSpriteFor(e, 2, false);
        }

        #endregion
    }
}
