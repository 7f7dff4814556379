using UnityEngine;
using Utils.Culture;
using Utils.Net;

namespace RALLARIO
{
    /// <summary>
    /// First scene: connects to the content server, then fetches the content or goes on without it.
    /// </summary>
    public class PreLoader : MonoBehaviour
    {
        // VIEW MODEL & CONTENT...
        private PreLoaderViewModel _viewModel;
        private ContentController _content;

        void Awake()
        {
            _viewModel = GetComponent<PreLoaderViewModel>();
            _content = GetComponent<ContentController>();
        }

        void Start()
        {
            FTPClient.instance.Connect(Globals.Server, Globals.User, Globals.Password, OnConnected);
        }

        /// <summary>
        /// Offline, the content already on the device is enough to go on.
        /// </summary>
        void OnConnected(bool connected)
        {
            if (connected)
            {
                _viewModel.footerEnabled = true;
                _content.Fetch();
            }
            else if (_content.HasContent())
            {
                _content.LoadHome();
            }
            else
            {
                _viewModel.footerEnabled = false;
                _viewModel.dialog = LocalizationManager.instance.Get("HaveConnection");
            }
        }
    }
}
