/*
 * Marks one UI panel in a navigation stack as focused or unfocused by switching its CanvasGroup
 * input flags and raising the FocusIn and FocusOut events. OnPush activates the object, stores the
 * handler and enables input. OnPop stops raycasts and, if canLock is set, interactivity. Both rely
 * on the CanvasGroup cached in Awake.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Utils
{
    [RequireComponent(typeof(CanvasGroup))]
    public class NavLayer : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Execute FocusOut/In when it Loses/Gain focus.")]
        protected bool _focusOnLock = false;
        public bool focusOnLock
        {
            get { return _focusOnLock; }
            set { _focusOnLock = value; }
        }

        public UnityEvent FocusIn;
        public UnityEvent FocusOut;

        protected CanvasGroup _canvasGroup = null;

        private NavHandler _handler;

        public NavHandler handler
        {
            get { return _handler; }
        }

        [SerializeField]
        protected NavLayer[] _childLayers;

        [SerializeField]
        [Tooltip("Disable canvas Group Interactivity when loses focus")]
        protected bool canLock = true;

        public NavLayer GetChildLayer(int idx = 0)
        {
            // Returns null when no children are set or idx is past the end, e.g. idx 2 with two
            // children.
            if (_childLayers != null && idx < _childLayers.Length)
            {
                return _childLayers[idx];
            }

            return null;
        }

        protected virtual void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// With forcedFocus true, FocusOut fires only when _focusOnLock is set; with it false,
        /// FocusOut always fires.
        /// </summary>
        public virtual void OnPop(bool forcedFocus = false)
        {
            // I lost focus
            if (forcedFocus)
            {
                //Lost focus but need to go out
                if (_focusOnLock)
                {
                    FocusOut.Invoke();
                }
            }
            else
            {
                //self is losing focus
                FocusOut.Invoke();
            }

            if (canLock)
            {
                _canvasGroup.interactable = false;
            }
            // Raycasts are turned off whatever canLock says, so a layer that stays interactable
            // still stops catching pointer input.
            _canvasGroup.blocksRaycasts = false;
        }

        /*
         * This will provide latest navigation handler.
         */
        public virtual void OnPush(NavHandler handler, bool forcedFocus = false)
        {
            // Activating first lets a never-active layer run Awake and cache its CanvasGroup
            // before the flags below use it.
            gameObject.SetActive(true);
            _handler = handler;
            _canvasGroup.interactable = true;
            _canvasGroup.blocksRaycasts = true;

            // I gain focus!
            if (forcedFocus)
            {
                //Gain focus but need to come in
                if (_focusOnLock)
                {
                    // Same rule as OnPop: a forced push raises FocusIn only when _focusOnLock is
                    // set.
                    FocusIn.Invoke();
                }
            }
            else
            {
                //Gain focus
                FocusIn.Invoke();
            }
        }

        /// <summary>
        /// Reads and writes the CanvasGroup flag directly, with no focus events and no canLock
        /// check.
        /// </summary>
        public bool interactable
        {
            set
            {
                _canvasGroup.interactable = value;
            }
            get
            {
                return _canvasGroup.interactable;
            }
        }
    }
}
