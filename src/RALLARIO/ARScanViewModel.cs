/*
 * Exposes two bindable flags, whether scanning is allowed and whether a download is running, and
 * wires them and the scan and back buttons of the ARScanView on the same GameObject to the
 * AugmentedRealityController. Awake fetches the view before binding, so that component must be
 * present. The controller writes both flags, and each change raises a property-changed
 * notification. The bindings turn those notifications into the scan button's interactable state
 * and the spinner's visibility. The two commands forward button clicks to the controller's OnScan,
 * CanScan and OnReturn.
 */
using System;
using Utils.UI;
using Utils;
namespace RALLARIO
{

    public class ARScanViewModel : ObservableComponent
    {
        [UnityEngine.SerializeField]
        AugmentedRealityController _controller;

        RelayCommand _commandScan;
        RelayCommand _commandBack;
        ARScanView _view;
        bool _scanEnabled = true;
        /// <summary>
        /// Starts unset so that the first assignment always raises a notification, even when the
        /// value written is false.
        /// </summary>
        bool? _downloading = null;
        public bool scanEnabled
        {
            get
            {
                return _scanEnabled;
            }
            set
            {
                if (_scanEnabled != value)
                {
                    _scanEnabled = value;
                    RaisePropertyChanged("scanEnabled");
                }
            }
        }
        public bool downloading
        {
            get
            {
                return (_downloading.HasValue) ? _downloading.Value : false;
            }
            set
            {
                // While the field is unset, any write notifies, so the controller's initial write
                // of false in Start pushes the spinner's hidden state to the view.
                if (_downloading != value || _downloading.HasValue == false)
                {
                    _downloading = value;
                    RaisePropertyChanged("downloading");
                }
            }
        }


        private void Awake()
        {
            _view = GetComponent<ARScanView>();

            Initialize();
        }

        private void Initialize()
        {
            //--------Observables Properties - Coherencia Visual ---------------

            BindingManager.BindControl(_view.ButtonScan, "interactable", this, "scanEnabled");
            //Visualizacion del spinner hasta que el contenido ha sido descargado
            Binding _spin = BindingManager.BindControl(_view.ImageSpinner, "isVisible", this, "downloading");
            // Runs whenever this binding converts the downloading value for the spinner.
            _spin.Format += ibSpinner_Format;

            // CanScan is passed as the second argument; it reports false while the controller's
            // _busy flag is set.
            _commandScan = new RelayCommand(_controller.OnScan, _controller.CanScan);
            BindingManager.BindCommand(_view.ButtonScan.onClick, _commandScan);
            _commandBack = new RelayCommand(_controller.OnReturn);
            BindingManager.BindCommand(_view.ButtonBack.onClick, _commandBack);
        }

        /// <summary>
        /// On a true value for a Boolean target, restarts the spinner's "spinn" animation so that
        /// it animates when shown. It never changes e.Value.
        /// </summary>
        void ibSpinner_Format(object sender, ConvertEventArgs e)
        {
            // Type of value to convert to must be a boolean.
            if (e.DesiredType.Name == "Boolean")
            {
                bool _value = (bool)e.Value; // Value being assigned.
                if (_value)
                {
                    _view.ImageSpinner.GetComponent<UnityEngine.Animator>().Play("spinn");
                }
            }
        }
    }
}
