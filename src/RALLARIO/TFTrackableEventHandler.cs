/*
 * Registers in Start with the TrackableBehaviour on the same GameObject and turns Vuforia status
 * changes into found and lost callbacks. DETECTED, TRACKED and EXTENDED_TRACKED count as found;
 * every other status counts as lost. _canShow keeps the latest state, so ShowContent does nothing
 * while the target isn't tracked. ContentLoaded, set by the owner once its model has loaded,
 * decides whether losing tracking hides child renderers and colliders. OnTrackFound and
 * OnTrackLost are invoked without null checks, so both must be assigned before the first status
 * change.
 */
using System;
using UnityEngine;
using Vuforia;

namespace RALLARIO
{

    public class TFTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        public Action<TFTrackableEventHandler> OnTrackFound;
        public Action<TFTrackableEventHandler> OnTrackLost;

        private TrackableBehaviour mTrackableBehaviour;
        Transform _cachedTransform;

        bool _canShow = false;
        public bool ContentLoaded
        {
            get;
            set;
        }

        public TrackableBehaviour TrackableBehaviour
        {
            get { return mTrackableBehaviour; }
        }
        /// <summary>
        /// Fetches the transform on first access and reuses it afterwards.
        /// </summary>
        public Transform CachedTransform
        {
            get
            {
                if (null == _cachedTransform)
                {
                    _cachedTransform = transform;
                }

                return _cachedTransform;
            } 
        }
        #region UNITY_MONOBEHAVIOUR_METHODS
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }
        #endregion // UNITY_MONOBEHAVIOUR_METHODS
        #region PUBLIC_METHODS
        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                _canShow = true;
                OnTrackingFound();
            }
            else
            {
                _canShow = false;
                OnTrackingLost();
            }
        }
        #endregion // PUBLIC_METHODS
        #region PRIVATE_METHODS

        private void OnTrackingFound()
        {
            // Finding a target doesn't show content by itself; the owner decides whether to call
            // ShowContent.
            OnTrackFound(this);
        }


        public void ShowContent()
        {
            if (!_canShow) return;

            // Passing true includes inactive children, so their renderers and colliders are
            // enabled as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }
        public void HideContent()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
        }


        /// <summary>
        /// Content is hidden only once it has been marked loaded. The owner's lost callback runs
        /// after that, and the log line runs last.
        /// </summary>
        private void OnTrackingLost()
        {
            if (ContentLoaded)
            {
                HideContent();
            }
            OnTrackLost(this);
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
        #endregion // PRIVATE_METHODS
    }
}
