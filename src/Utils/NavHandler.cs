/*
 * Keeps a stack of NavLayer screens whose last entry is the current layer. Push calls OnPop(true)
 * on the layer being covered and OnPush(this, false) on the new one. Pop calls OnPop(false) on the
 * top layer and OnPush(this, true) on the layer beneath. The second argument to OnPush therefore
 * tells a first show from a return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class NavHandler : MonoBehaviour
    {
        [SerializeField]
        NavLayer _initialLayer;
        [SerializeField]
        bool _isTheInitialState;

        public NavLayer current { get { return _current; } }

        NavLayer _current;
        List<NavLayer> _navigation = new List<NavLayer>();

        /// <summary>
        /// Equals the stack size, one past the last index. An initial layer plus one push gives 2.
        /// </summary>
        public int currentIndex { get { return _navigation.Count; } }

        // Use this for initialization
        protected virtual void Start()
        {
            if (_initialLayer != null)
            {
                _current = _initialLayer;
                _navigation.Add(_current);
                if(!_isTheInitialState)
                    _current.OnPush(this, false);
            }
        }

        public void Clear()
        {
            // Empties the list only. _current stays set and no callbacks run.
            _navigation.Clear();
        }

        public void Push(GameObject layer)
        {
            var group = layer.GetComponent<NavLayer>();
            Push(group);
        }

        public void Push(NavLayer group)
        {
            // A layer already on the stack is rejected without a warning, so each layer appears at
            // most once.
            if (group == null || _navigation.Contains(group))
            {
                if (group == null) Debug.LogWarning("the NavLayer Object is invalid.");
                return;
            }
            if (_current != null)
                _current.OnPop(true);
            _current = group;
            _navigation.Add(_current);
            _current.OnPush(this, false);

        }
        public void PushCurrentChild(int idx = 0)
        {
            // A null child layer goes on to Push, which logs a warning and returns.
            var group = _current.GetChildLayer(idx);
            Push(group);
        }

        public void PopAll()
        {
            // Each Pop uncovers the next layer, so every remaining layer gets OnPush(this, true)
            // just before it is popped itself.
            while (_navigation.Count > 0)
            {
                Pop();
            }
        }
        /// <summary>
        /// Pops from the top until a layer has this name. With stack A,B,C, PopTo("A") calls
        /// OnPop(false) on C and B, then OnPush(this, true) on A. Uncovered layers in between get
        /// no OnPush. If the name is not found, the stack is emptied.
        /// </summary>
        public void PopTo(string layerName)
        {
            while (_navigation.Count > 0)
            {
                if (_current.name != layerName)
                {
                    _current.OnPop(false);
                    if (_navigation.Remove(_current))
                    {
                        int c = _navigation.Count;
                        if (c > 0) _current = _navigation[c - 1];
                        else _current = null;
                    }
                }
                else
                {
                    current.OnPush(this, true);
                    break;
                }
            }
        }


        public void Pop()
        {
            if (_navigation.Count == 0) return;
            _current.OnPop(false);
            // Remove takes the first match. Because duplicates are rejected, that is the top
            // entry.
            if (_navigation.Remove(_current))
            {
                int c = _navigation.Count;
                if (c > 0)
                {
                    _current = _navigation[c - 1];
                    _current.OnPush(this, true);
                }
                else _current = null;
            }
        }
    }
}
