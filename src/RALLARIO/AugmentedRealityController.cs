/*
 * Drives the AR screen. Once Vuforia has started, it loads a tracking dataset from persistent
 * storage and hooks a TFTrackableEventHandler onto every image target. It then activates the
 * dataset on the next Update and pushes the scan layer. Card numbers up to 25 download or reuse a
 * model and load it from storage; higher numbers open the trivia layer. Scanning captures the
 * screen, saves it to the gallery, and after the save pushes the social layer with the photo. The
 * _busy flag is shared by the model-load and capture paths: it blocks new loads and makes CanScan
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Utils.Core;
using Utils.Media.Internal;
using Utils.UI;

namespace RALLARIO
{
    public class AugmentedRealityController : MonoBehaviour
    {
        [SerializeField]
        ARScanViewModel _viewModelScan;
        NavHandler _handler;
        [SerializeField]
        NavLayer _layerScan;
        [SerializeField]
        NavLayer _layerSocial;
        [SerializeField]
        NavLayer _layerQuestions;
        [SerializeField]
        NavLayer _dialogBox;
        [SerializeField]
        Animator _footerAnimator;
        [SerializeField]
        GameObject _trackerGroup;
        string _ar_name;
        bool _modelActive = false;
        bool init;
        bool _busy = false;
        int _lastTrackNum = -1;
        IModel _curModel;
        Transform parentMarker;
        Coroutine _coroutine;
        Texture2D _savedTexture;
        bool _footerEnabled = false;
        int _lastNumTarjeta = 0;

        /// <summary>
        /// Created once and reused if LoadDataSet runs again.
        /// </summary>
        Vuforia.DataSet mDataset;
        Vuforia.ObjectTracker tracker;

        private void Awake()
        {
            init = false;
            _handler = GetComponent<NavHandler>();
            // If the scene has no VuforiaAbstractBehaviour, LoadDataSet never runs, init stays
            // false and the scan layer is never pushed.
            Vuforia.VuforiaAbstractBehaviour vuforiaBehaviours = (Vuforia.VuforiaAbstractBehaviour)GameObject.FindObjectOfType(typeof(Vuforia.VuforiaAbstractBehaviour));
            if (vuforiaBehaviours)
            {
                vuforiaBehaviours.RegisterVuforiaStartedCallback(LoadDataSet);
            }
        }
        private void LoadDataSet()
        {
            if (mDataset == null)
            {
                tracker = Vuforia.TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker>();
                mDataset = tracker.CreateDataSet();
            }
            // Load the dataset 
            if (!mDataset.Load(FileHelper.PersistentDataPath(string.Format("{0}/{1}.xml", "Tracking", Globals.DataSetName), false), Vuforia.VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
            {
                Debug.Log("Couldn't load tracking info");
            }
            OnSDKReady();
        }

        private void OnEnable()
        {
            UtilsListener.onSaveGalleryCompleted += OnSaveCompleted;
        }
        private void OnDisable()
        {
            UtilsListener.onSaveGalleryCompleted -= OnSaveCompleted;
        }

        void Start()
        {
            _viewModelScan.scanEnabled = false;
            _viewModelScan.downloading = false;
            ARSocialController _arsc = _layerSocial.GetComponent<ARSocialController>();
            _arsc.onReset = OnBack;

            ARTriviaController _arTrivia = _layerQuestions.GetComponent<ARTriviaController>();
            _arTrivia.onReturn = OnBack;

            DialogBoxController _dialog = _dialogBox.GetComponent<DialogBoxController>();
            _dialog.SetDialog(Singleton<Utils.Culture.LocalizationManager>.instance.Get("HaveConnection"));
            _dialog.SetLeftButtonLabel("Ok");
            _dialog.onClickLeft = OnBack;
        }

        internal bool CanScan()
        {
            return !_busy;
        }

        private void OnSDKReady()
        {
            //take all ImagetTargetBehaviours and set the callbacks
            var its = GameObject.FindObjectsOfType<Vuforia.ImageTargetBehaviour>();
            foreach (var it in its)
            {
                // Reparents each target under the tracker group at unit scale and renames it "IT_"
                // plus its target name.
                it.transform.parent = _trackerGroup.transform;
                it.transform.localScale = Vector3.one;
                it.gameObject.name = "IT_" + it.ImageTarget.Name;
                TFTrackableEventHandler trackerEventHandler = it.GetComponent<TFTrackableEventHandler>();
                // Callbacks are assigned only when the handler is added here; a handler already on
                // the target keeps whatever callbacks it had.
                if (null == trackerEventHandler)
                {
                    trackerEventHandler = it.gameObject.AddComponent<TFTrackableEventHandler>();
                    trackerEventHandler.OnTrackFound = OnMarkerDetect;
                    trackerEventHandler.OnTrackLost = OnMarkerLost;
                }
            }
            init = true;
        }

        void Update()
        {
            // One-shot: the dataset is activated and the scan layer pushed on the first Update
            // after OnSDKReady, then init is cleared.
            if (init)
            {
                init = false;
                bool _success = tracker.ActivateDataSet(mDataset);
                SingletonObject<Utils.Core.Logger>.instance.Log(string.Format("ActivateDataSet: {0}", _success));
                _handler.Push(_layerScan);
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Above navigation index 2 the Escape key pops a layer, for example index 3 pops
                // back; at index 2 or below it quits the application.
                if (_handler.currentIndex > 2)
                {
                    OnBack();
                }
                else
                {
                    Application.Quit();
                }
            }
        }

        /// <summary>
        /// Called by LoadFromSDCard when loading ends. It marks the marker's handler as loaded and
        /// asks it to show content, which only happens if that marker is still tracked. It
        /// re-enables scanning only if a marker is still active, clears _busy and returns the
        /// active flag.
        /// </summary>
        bool OnLoadCompleted()
        {
            if (_curModel != null)
            {
                (_curModel as Model).parent.GetComponent<TFTrackableEventHandler>().ContentLoaded = true;
                (_curModel as Model).parent.GetComponent<TFTrackableEventHandler>().ShowContent();
            }

            if (_modelActive && null != _viewModelScan)
            {
                _viewModelScan.scanEnabled = true;
            }
            _busy = false;
            return (_modelActive);
        }


        /// <summary>
        /// Clears the spinner, then loads the current model from persistent storage even when the
        /// download failed.
        /// </summary>
        private void OnCompletedCallback(bool success)
        {
            // The model is loaded from storage whatever the outcome.
            Debug.Log(string.Format("Download {0}", success ? "SUCCEDED" : "FAILED"));
            _viewModelScan.downloading = false;
            if (_curModel != null)
            {
                _coroutine = StartCoroutine(_curModel.LoadFromSDCard(Application.persistentDataPath, null, OnLoadCompleted));
            }
        }

        private void OnProgressCallback(float obj)
        {
            Debug.Log(string.Format("Downloading File: {0} ({1})", _curModel.PublicName, obj));
        }

        /// <summary>
        /// Acts only while the current navigation layer is named "ScanView".
        /// </summary>
        void OnMarkerDetect(TFTrackableEventHandler _trackableHandler)
        {
            if (_handler.current.name == "ScanView")
            {
                _ar_name = _trackableHandler.TrackableBehaviour.TrackableName;
                parentMarker = _trackableHandler.CachedTransform;
                _modelActive = true;
                // The number comes from the trackable name, so "Tarjeta7" gives 7 and "Tarjeta30"
                // gives 30. A name that doesn't parse gives 0 and takes the model path.
                string _strippedName = _ar_name.Replace("Tarjeta", string.Empty);
                int _numTarjeta;
                int.TryParse(_strippedName, out _numTarjeta);
                InfoController.AR_NAME = _ar_name;
                // Detecting the same card again re-enables scanning unless a download is still
                // running, and shows the footer. A new card disables scanning and records its
                // number.
                if (_lastNumTarjeta == _numTarjeta)
                {
                    if (!_viewModelScan.downloading)
                    {
                        _viewModelScan.scanEnabled = true;
                    }
                    ShowFooter();
                }
                else
                {
                    _viewModelScan.scanEnabled = false;
                    _lastNumTarjeta = _numTarjeta;
                }

                GetComponent<AudioSource>().Stop();

                if (_numTarjeta <= 25)
                {
                    // Content already loaded for this marker is only shown again; nothing is
                    // downloaded.
                    if (_trackableHandler.ContentLoaded == true)
                    {
                        _trackableHandler.ShowContent();
                        return;
                    }
                    _footerEnabled = false;
                    string _url;

                    bool _exists = WebHelper.Instance.ExistModel(_ar_name, out _url);
                    // If ExistModel reports no model and there is no network, the dialog set up in
                    // Start is pushed, and its Ok button goes back.
                    if (!_exists && Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        _handler.Push(_dialogBox);
                        return;
                    }

                    Debug.Log("enable scan");
                    ShowFooter();

                    // While a load or capture is running nothing new starts, and the current model
                    // stays the one being loaded.
                    if (_busy) return;

                    Model _model = new Model(_ar_name, _ar_name);
                    _model.parent = parentMarker;
                    _curModel = _model;
                    if (_lastNumTarjeta != _numTarjeta)
                    {
                        _lastNumTarjeta = _numTarjeta;
                    }


                    // Cleared again in OnLoadCompleted, after the model has loaded.
                    _busy = true;

                    // A model that exists with no network skips the download and loads straight
                    // from storage through the completion callback.
                    if (_exists && Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        OnCompletedCallback(false);
                        return;
                    }

                    _viewModelScan.downloading = true;

                    WebHelper.Instance.CheckDownloadModel(_exists, _url, OnCompletedCallback, OnProgressCallback);
                }
                else
                {
                    ARTriviaController _controller = _layerQuestions.GetComponent<ARTriviaController>();
                    _controller.SetName(_ar_name);
                    _handler.Push(_layerQuestions);
                }

            }
        }

        /// <summary>
        /// Both footer methods animate only while downloading or scanEnabled is set; otherwise the
        /// footer is left as it is.
        /// </summary>
        void HideFooter()
        {
            if (_viewModelScan.downloading || _viewModelScan.scanEnabled)
            {
                Debug.Log("HideFooter");
                _footerAnimator.Play("footerOut");
            }
        }
        void ShowFooter()
        {
            if (_viewModelScan.downloading || _viewModelScan.scanEnabled)
            {
                Debug.Log("ShowFooter");
                _footerAnimator.Play("footerIn");
            }
        }
        /// <summary>
        /// The footer is hidden before scanEnabled is cleared, so HideFooter still sees the flag as
        /// it was while the marker was tracked.
        /// </summary>
        void OnMarkerLost(TFTrackableEventHandler _trackableHandler)
        {
            HideFooter();
            _modelActive = false;
            parentMarker = null;
            _viewModelScan.scanEnabled = false;
            GetComponent<AudioSource>().Pause();
        }

        /// <summary>
        /// Setting _busy makes CanScan false and makes OnMarkerDetect skip new loads until
        /// PushSocialLayer clears it.
        /// </summary>
        internal void OnScan()
        {

            _busy = true;
            ARSocialController _arsc = _layerSocial.GetComponent<ARSocialController>();
            _arsc.Clear();

            StartCoroutine(OnPicture());
        }
        public void OnPauseTrack()
        {
            GetComponent<AudioSource>().Stop();
            HideFooter();
        }
        public void OnResumeTrack()
        {
            ShowFooter();
        }

        /// <summary>
        /// Hides the scan layer and waits for the end of the frame so that ReadPixels copies the
        /// rendered frame without that UI. It then restores the layer and saves the capture.
        /// Completion arrives through onSaveGalleryCompleted, which is subscribed only while this
        /// component is enabled.
        /// </summary>
        IEnumerator OnPicture()
        {
            _layerScan.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();
            _savedTexture = new Texture2D(Screen.width, Screen.height);
            _savedTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            _savedTexture.Apply();
            _layerScan.gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
            SingletonInstance<GalleryAndroid>.instance.SaveToGallery(_savedTexture, null);
        }

        void OnSaveCompleted(string obj)
        {
            Debug.Log(string.Format("OnSaveCompleted: {0}", obj));
            StartCoroutine(PushSocialLayer());
        }

        /// <summary>
        /// After a one-second wait, hands the photo to the social controller, drops its own
        /// reference, clears _busy and pushes the social layer.
        /// </summary>
        IEnumerator PushSocialLayer()
        {
            yield return new WaitForSeconds(1f);
            ARSocialController _arsc = _layerSocial.GetComponent<ARSocialController>();
            _arsc.SetPhoto(_savedTexture);
            yield return new WaitForEndOfFrame();
            _savedTexture = null;
            _busy = false;
            _handler.Push(_layerSocial);
        }


        /// <summary>
        /// Pops only above index 2, so it never goes below the scan layer. The social reset, trivia
        /// return and dialog Ok actions are all routed here.
        /// </summary>
        public void OnBack()
        {
            if (_handler.currentIndex > 2)
            {
                Debug.Log(string.Format("Pop({0})", _handler.currentIndex));
                _handler.Pop();
            }
        }

        internal void OnReturn()
        {
            Application.LoadLevel("Home_new");
        }
    }
}
