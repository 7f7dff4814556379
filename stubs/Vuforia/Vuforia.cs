// Stand-in for the Vuforia AR SDK and the camera (not Vuforia's code), written from the app's
// calls. A dataset is read from its XML (<ImageTarget name="..."/>), one target object is made per
// target, and the host plays the camera: it sets a target's CurrentStatus when the card is found
// or lost. Handlers hear of it only while the target's dataset is active.
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Vuforia
{
    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class CylinderTargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VuforiaAbstractBehaviour : MonoBehaviour
    {
        protected readonly List<Action> _startedCallbacks = new List<Action>();

        public void RegisterVuforiaStartedCallback(Action callback)
        {
            _startedCallbacks.Add(callback);
        }
    }

    /// <summary>
    /// The AR camera: the SDK starts with it and tells who registered.
    /// </summary>
    public class VuforiaBehaviour : VuforiaAbstractBehaviour
    {
        void Start()
        {
            foreach (var callback in _startedCallbacks.ToArray())
            {
                callback();
            }
        }
    }

    public static class VuforiaUnity
    {
        public enum StorageType
        {
            STORAGE_APP,
            STORAGE_APPRESOURCES,
            STORAGE_ABSOLUTE
        }
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class Tracker
    {
    }

    public class TrackerManager
    {
        readonly Dictionary<Type, Tracker> _trackers = new Dictionary<Type, Tracker>();

        public static TrackerManager Instance { get; } = new TrackerManager();

        public T GetTracker<T>() where T : Tracker, new()
        {
            if (!_trackers.TryGetValue(typeof(T), out var tracker))
            {
                _trackers[typeof(T)] = tracker = new T();
            }
            return (T)tracker;
        }
    }

    public class ObjectTracker : Tracker
    {
        public DataSet CreateDataSet()
        {
            return new DataSet();
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            dataSet._active = true;
            return true;
        }
    }

    public class DataSet
    {
        internal bool _active;

        /// <summary>
        /// Reads the targets of the dataset XML and makes an object for each; false when it can't be read.
        /// </summary>
        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            var xml = new XmlDocument();
            try
            {
                xml.Load(path);
            }
            catch (Exception)
            {
                return false;
            }
            foreach (XmlElement target in xml.GetElementsByTagName("ImageTarget"))
            {
                var behaviour = new GameObject("ImageTarget").AddComponent<ImageTargetBehaviour>();
                behaviour.ImageTarget = new ImageTarget(target.GetAttribute("name"));
                behaviour._dataSet = this;
            }
            return true;
        }
    }

    public class ImageTarget
    {
        public ImageTarget(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            UNKNOWN,
            UNDEFINED,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        internal DataSet _dataSet;
        Status _status = Status.NOT_FOUND;
        readonly List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();

        public abstract string TrackableName { get; }

        /// <summary>
        /// Set by the host's camera: TRACKED when the card is in view, NOT_FOUND when it leaves.
        /// </summary>
        public Status CurrentStatus
        {
            get { return _status; }
            set
            {
                var previous = _status;
                _status = value;
                if (_dataSet != null && _dataSet._active)
                {
                    foreach (var handler in _handlers.ToArray())
                    {
                        handler.OnTrackableStateChanged(previous, value);
                    }
                }
            }
        }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            _handlers.Add(handler);
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour
    {
        public ImageTarget ImageTarget { get; internal set; }

        public override string TrackableName { get { return ImageTarget.Name; } }
    }
}
