/*
 * Drives a loading screen's progress slider and status text from observable properties. Awake
 * fetches the view and a ContentController from the same GameObject, then Initialize makes the
 * bindings. It binds load to the slider value, steps to both wholeNumbers and maxValue,
 * loadingBarEnabled to the visibility of both slider and text, and loadingFile to the text. Three
 * Format handlers convert values on the way to the view: the step count into a boolean and into a
 * float maximum, and the file name into a localized message.
 */
using Utils;
using Utils.UI;
using Utils.Culture;
using UnityEngine;
using UnityEngine.UI;

namespace RALLARIO
{
    /// <summary>
    /// View Model for Loader View.
    /// </summary>
    public class LoaderViewModel : ObservableComponent
    {
        // LOADING LEVEL FLAG...
        public bool loadingLevel { set; get; }

        // VIEW & CONTROLLER...
        private LoaderView _view;
        private ContentController _controller;

        // PROPERTIES...
        private float _load;
        /// <summary>
        /// Zero steps means no step count, so the slider then has a maximum of 1 and takes
        /// fractional values.
        /// </summary>
        private int _steps;
        /// <summary>
        /// The bar and the text start visible.
        /// </summary>
        private bool _loadEnabled = true;
        private string _loadingFile = string.Empty;

        public LoaderViewModel()
        {
            // EMPTY...
        }

        /// <summary>
        /// Loader property...
        /// </summary>
        public float load
        {
            set
            {
                if (_load != value)
                {
                    _load = value;
                    this.RaisePropertyChanged("load");
                }
            }
            get { return _load; }
        }

        /// <summary>
        /// Steps property...
        /// </summary>
        public int steps
        {
            set
            {
                if (_steps != value)
                {
                    _steps = value;
                    this.RaisePropertyChanged("steps");
                }
            }
            get { return _steps; }
        }

        /// <summary>
        /// LoadingFile property...
        /// </summary>
        public string loadingFile
        {
            set
            {
                if (_loadingFile != value)
                {
                    _loadingFile = value;
                    this.RaisePropertyChanged("loadingFile");
                }
            }
            get { return _loadingFile; }
        }

        /// <summary>
        /// LoadingEnabled property...
        /// </summary>
        public bool loadingBarEnabled
        {
            set
            {
                if (_loadEnabled != value)
                {
                    _loadEnabled = value;
                    this.RaisePropertyChanged("loadingBarEnabled");
                }
            }
            get { return _loadEnabled; }
        }

        /// <summary>
        /// Awake this instance...
        /// </summary>
        void Awake()
        {
            // INITIALIZE COMPONENTS...
            _view = GetComponent<LoaderView>();
            _controller = GetComponent<ContentController>();

            // INIZIALIZE COMMANDS AND BINDINGS...
            Initialize();
        }

        /// <summary>
        /// Initialize bindings...
        /// </summary>
        private void Initialize()
        {
            // BIND SLIDER...
            BindingManager.BindControl(_view.SliderLoader, "value", this, "load");
            // The same steps value feeds two bindings, each with its own formatter, so one
            // assignment sets both the whole-number mode and the maximum.
            var bindingWholeNumbers = BindingManager.BindControl(_view.SliderLoader, "wholeNumbers", this, "steps");
            bindingWholeNumbers.Format += new ConvertEventHandler(stepNumber_Format);            
            var bindingMax = BindingManager.BindControl(_view.SliderLoader, "maxValue", this, "steps");
            bindingMax.Format += new ConvertEventHandler(stepMax_Format);
            BindingManager.BindControl(_view.SliderLoader, "isVisible", this, "loadingBarEnabled"); 

            // BIND TEXT...
            var bindingL = BindingManager.BindControl(_view.TextLoading, "text", this, "loadingFile");
            bindingL.Format += new ConvertEventHandler(loadingText_Format);
            BindingManager.BindControl(_view.TextLoading, "isVisible", this, "loadingBarEnabled");
        }

        #region BINDING EVENTS...

        /// <summary>
        /// Draw ...
        /// </summary>
        void loadingText_Format(object sender, ConvertEventArgs e)
        {
            // Only conversions to a string target are rewritten, and any other target type gets
            // the raw file name.
            if (e.DesiredType.Name == "String")
            {
                // loadingLevel raises no notification of its own and is read only here, when the
                // file name is formatted. When it is true, the file name is dropped and only the
                // localized Loading text is shown. Otherwise a file named map.xml shows the
                // DownloadingData text followed by ": map.xml".
                if (loadingLevel)
                    e.Value = LocalizationManager.instance.Get("Loading");
                else
                    e.Value = LocalizationManager.instance.Get("DownloadingData") + ": " + (string)e.Value;
            }
        }

        /// <summary>
        /// Draw event...
        /// </summary>
        void stepMax_Format(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType.Name == "Single")
            {
                // The bound value is unboxed as an int. A value of 0 becomes a maximum of 1 so the
                // maximum never becomes 0, and for example 5 becomes 5f.
                if ((int)e.Value == 0)
                    e.Value = 1f;
                else
                    e.Value = (float)(int)e.Value;
            }
        }

        /// <summary>
        /// Draw event...
        /// </summary>
        void stepNumber_Format(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType.Name == "Boolean")
            {
                // Any nonzero count, including a negative one, turns whole numbers on, while 0
                // leaves the slider continuous.
                if ((int)e.Value == 0)
                    e.Value = false;
                else
                    e.Value = true;
            }
        }

        #endregion      
    }
}
