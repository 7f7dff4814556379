/*
 * Turns clicks on the language-selection buttons into language choices. Awake fetches the view and
 * a LanguageBehaviour from the same GameObject. Initialize then builds four RelayCommands, each
 * calling SelectLanguage with its own fixed code string, and binds each one to the matching
 * button's onClick.
 */
using Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RALLARIO
{
    public class LangSelectionViewModel : ObservableComponent
    {
        // VIEW...
        private LangSelectionView _view;

        // CONTROLLER...
        private LanguageBehaviour _controller;

        // COMMANDS...
        private RelayCommand _commandEN;
        private RelayCommand _commandES;
        private RelayCommand _commandSL;
        private RelayCommand _commandCR;
        
        public LangSelectionViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _view = GetComponent<LangSelectionView>();
            // Initialize uses _view at once, so both lookups come first, while _controller is only
            // read inside the command lambdas at click time.
            _controller = GetComponent<LanguageBehaviour>();

            // INIZIALIZE COMMANDS AND BINDINGS...
            Initialize();
        }

        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // COMMANDS...
            _commandEN = new RelayCommand(
            execute: () =>
            {
                // These code strings are the only link between a button and a language, so
                // changing one changes what SelectLanguage receives for that button.
                _controller.SelectLanguage("en");
            });

            _commandES = new RelayCommand(
            execute: () =>
            {
                _controller.SelectLanguage("es");
            });

            _commandSL = new RelayCommand(
            execute: () =>
            {
                _controller.SelectLanguage("esl");
            });

            _commandCR = new RelayCommand(
            execute: () =>
            {
                _controller.SelectLanguage("cr");
            });

            // BIND ALL OPTIONS...
            BindingManager.BindCommand( _view.ButtonEnglish.onClick, _commandEN);
            BindingManager.BindCommand( _view.ButtonSpanish.onClick, _commandES);
            BindingManager.BindCommand( _view.ButtonSlovenian.onClick, _commandSL);
            BindingManager.BindCommand( _view.ButtonCroatian.onClick, _commandCR);
        }
    }
}
