/*
 * Runs FTP work as ThreadedJob instances on the ThreadManager. The blocking network call happens
 * in OnThreadFunction, and the caller's callback fires from OnThreadFinished. Connect stores the
 * server and credentials and tests them by listing the server path. Download and LastModified
 * build on those stored values, so Connect must run first. WebException failures come back as
 * false or DateTime.MinValue rather than as thrown exceptions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Net;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Utils.Net
{
    public class FTPClient : SingletonObject<FTPClient>
    {

        /// <summary>
        /// Set before the listing is queued, so these keep the last values given even if that
        /// connection fails.
        /// </summary>
        public string server { get; private set; }
        public string user { get; private set; }
        /// <summary>
        /// False until a listing finishes. Each Connect overwrites it with that attempt's result.
        /// </summary>
        public bool connected { get; private set; }

        string password;

        int _token;
        List<FTPDownload> _webClientList = new List<FTPDownload>();

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            Utils.Core.ThreadManager.instance.Initialize(Utils.Core.ThreadManager.ThreadCount.AutomaticHighLoad);
        }

        public void Connect(string server, string user, string password, Action<bool> onConnected)
        {
            this.server = server;
            this.user = user;
            this.password = password;
            FTPRequest request = new FTPRequest(server, user, password, WebRequestMethods.Ftp.ListDirectory);
            request.onResponse = (o) =>
            {
                var response = o as FtpWebResponse;
                Debug.Log("Connected: " + response?.StatusDescription);
                // Connected only when the listing's data channel opened (status 125 or 150). Any
                // other status, an error response or no response at all counts as not connected.
                connected = response != null && (response.StatusCode == FtpStatusCode.DataAlreadyOpen || response.StatusCode == FtpStatusCode.OpeningData);
				if (!connected) {
					Debug.Log ("Connected: " + response?.StatusDescription);
				}
                if (onConnected != null) onConnected(connected);
            };
            request.name = "cn";
            Utils.Core.ThreadManager.instance.Add(request);
            // Only Connect calls Start. Download and LastModified only Add their jobs.
            Utils.Core.ThreadManager.instance.Start();
        }

        /// <summary>
        /// The break right after Remove is required: going on with a foreach over a list changed
        /// during enumeration throws InvalidOperationException.
        /// </summary>
        void onCompletedCallback(int token, bool cancelled)
        {
            foreach (FTPDownload ftpAsync in _webClientList)
            {
                if (ftpAsync.token == token)
                {
                    _webClientList.Remove(ftpAsync);
                    ftpAsync.RaiseCompletedEvent();
                    ftpAsync.Dispose();
                    break;
                }
            }
        }

        public void Download(string resource, string destPath, Action<bool> OnCompleted, Action<float> OnProgress = null)
        {
            FTPAsyncDownload asyncDownload = new FTPAsyncDownload(server + "/" + resource, destPath, user, password, OnProgress);
            asyncDownload.onComplete = OnCompleted;
            Utils.Core.ThreadManager.instance.Add(asyncDownload);
        }

        public void LastModified(string resource, Action<DateTime> onResponse)
        {
            // GetDateTimestamp asks the server for the file's modification time (the FTP MDTM
            // command).
            FTPRequest request = new FTPRequest(server + "/" + resource, user, password, WebRequestMethods.Ftp.GetDateTimestamp);
            request.onResponse = (o) =>
            {
                var response = (FtpWebResponse)o;
                // Only the server's file status (213) carries the date. An error response or none
                // gives no date, as a missing file does.
                onResponse(response != null && response.StatusCode == FtpStatusCode.FileStatus ? response.LastModified : DateTime.MinValue);
            };
            Utils.Core.ThreadManager.instance.Add(request);
        }

        void OnDestroy()
        {
            foreach (var webClient in _webClientList)
            {
                webClient.Dispose();
            }
        }
        #region Internal Class
        /// <summary>
        /// One FtpWebRequest per job. OnThreadFinished passes the response to onResponse and then
        /// closes it, so the callback must read the status and date before it returns.
        /// </summary>
        class FTPRequest : Core.ThreadedJob
        {
            FtpWebRequest _request;
            FtpWebResponse _response;

            public Action<System.Object> onResponse;

            public FTPRequest(string path, string user, string pass, string method)
            {
                _request = (FtpWebRequest)WebRequest.Create(path);
                _request.Credentials = new NetworkCredential(user, pass);
                _request.Method = method;
            }
            protected override void OnThreadFunction()
            {
                try
                {
                    _response = (FtpWebResponse)_request.GetResponse();
                }
                catch (WebException e)
                {
                    Debug.Log("FTPRequest Error: " + e.Message);
                    // Carries the server's reply when there was one, such as 550 for a missing
                    // file. It is null when no reply arrived, e.g. an unreachable host. Only
                    // WebException is caught.
                    _response = (FtpWebResponse)e.Response;
                }
            }

            protected override void OnThreadFinished()
            {
                if (onResponse != null) onResponse(_response);
                if (_response != null) _response.Close();
            }
        }

        class FTPAsyncDownload : Core.ThreadedJob
        {
            WebClient _client;
            public int token;
            string sourcePath;
            string destPath;
            bool failed;
            public Action<bool> onComplete;

            public long totalSize { get; set; }
            public FTPAsyncDownload(string sourcePath, string destPath, string _user, string _pass, Action<float> OnProgress)
            {
                totalSize = 1;
                _client = new WebClient();
                _client.Credentials = new NetworkCredential(_user, _pass);
                this.sourcePath = sourcePath;
                this.destPath = destPath;
            }

            protected override void OnThreadFunction()
            {
                try
                {
                    Debug.Log("start downloading");
                    Debug.Log("source: " + sourcePath);
                    Debug.Log("dest: " + destPath);

                    _client.DownloadFile(sourcePath, destPath);
                }
                catch (WebException e)
                {
                    // The failed flag makes onComplete run once with false, on the main thread in
                    // OnThreadFinished.
                    failed = true;
                    Debug.Log("FTPRequest Error: " + e.Message);
                }
            }

            protected override void OnThreadFinished()
            {
                Debug.Log("end Download");
                // The client is disposed before onComplete runs, so each job downloads only once.
                _client.Dispose();
                if (onComplete != null) onComplete(!failed);
            }
        }
        /// <summary>
        /// Start begins DownloadFileAsync with the token as user state. WebClient's completion and
        /// progress events then report through the delegates given to the constructor.
        /// </summary>
        class FTPDownload
        {
            WebClient _client;
            public int token;
            string sourcePath;
            string destPath;
            public event Action<bool> onCompleted;

            public long totalSize { get; set; }
            public FTPDownload(string _user, string _pass, string sourcePath, string destPath, Action<int, bool> OnCompleted, Action<float> OnProgress, int token)
            {
                _client = new WebClient();
                _client.Credentials = new NetworkCredential(_user, _pass);
                _client.DownloadFileCompleted += (s, e) =>
                {
                    // UserState is the token passed by Start, so the unboxing cast to int returns
                    // it.
                    if (OnCompleted != null) OnCompleted((int)e.UserState, e.Cancelled);
                };
                _client.DownloadProgressChanged += (s, e) =>
                {
                    // Progress is bytes received divided by totalSize, e.g. 512 of 2048 gives
                    // 0.25. totalSize must hold the file size for this to be a 0-to-1 fraction.
                    if (OnProgress != null) OnProgress(e.BytesReceived / (float)totalSize);
                };
                this.sourcePath = sourcePath;
                this.destPath = destPath;
                this.token = token;
            }
            public WebClient client { get { return _client; } }

            public void RaiseCompletedEvent()
            {
                Debug.Log("Raise");
                // Sends the OnDownloadCompleted message to the current EventSystem's GameObject
                // and its children, so EventSystem.current must exist.
                EventSystem.current.BroadcastMessage("OnDownloadCompleted");
            }

            void OnDownloadCompleted()
            {
                Debug.Log("oncompleted");
                var e = onCompleted;
                if (e != null) e(true);
            }

            public void Start()
            {
                _client.DownloadFileAsync(new Uri(sourcePath), destPath, token);
            }

            internal void Dispose()
            {
                // Cancels any running async transfer before disposing. Because _client is then
                // null, a later Start or Dispose throws NullReferenceException.
                _client.CancelAsync();
                _client.Dispose();
                _client = null;
            }
        }
        #endregion
    }
}
