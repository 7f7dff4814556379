using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Utils.Core;

namespace RALLARIO
{
    /// <summary>
    /// Fetches the start-up content (tracking dataset and trivia) when missing or newer on the server,
    /// then loads the home scene.
    /// </summary>
    public class ContentController : MonoBehaviour
    {
        // VIEW MODEL...
        private LoaderViewModel _viewModel;

        // CONTENT...
        private string[] _files;
        private int _done;

        void Awake()
        {
            _viewModel = GetComponent<LoaderViewModel>();
            _files = new[] { "Tracking/" + Globals.DataSetName + ".xml", "Tracking/" + Globals.DataSetName + ".dat", Globals.TriviaFile };
        }

        /// <summary>
        /// True when every content file is on the device.
        /// </summary>
        public bool HasContent()
        {
            return _files.All(f => File.Exists(FileHelper.PersistentDataPath(f, false)));
        }

        /// <summary>
        /// Fetches the files one by one, then loads the home scene.
        /// </summary>
        public void Fetch()
        {
            _done = 0;
            _viewModel.steps = _files.Length;
            FetchNext();
        }

        /// <summary>
        /// Shows "Loading" for a frame, then loads the home scene.
        /// </summary>
        public void LoadHome()
        {
            _viewModel.loadingLevel = true;
            _viewModel.loadingFile = string.Empty;
            StartCoroutine(LoadNextFrame());
        }

        private IEnumerator LoadNextFrame()
        {
            yield return null;
            Application.LoadLevel("Home_new");
        }

        private void FetchNext()
        {
            if (_done == _files.Length)
            {
                LoadHome();
                return;
            }
            string file = _files[_done];
            _viewModel.loadingFile = Path.GetFileName(file);
            WebHelper.Instance.CheckDownloadModel(File.Exists(FileHelper.PersistentDataPath(file, false)), file, OnFetched, null);
        }

        private void OnFetched(bool success)
        {
            Debug.Log(string.Format("Content {0}: {1}", _files[_done], success ? "ready" : "failed"));
            _viewModel.load = ++_done;
            FetchNext();
        }
    }
}
