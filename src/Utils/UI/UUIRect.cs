/*
 * A plain component that exposes a binding collection for itself and toggles its GameObject's
 * visibility.
 */
using UnityEngine;

namespace Utils.UI
{
    public class UUIRect : UnityEngine.MonoBehaviour, IBindable
    {
        private BindingCollection _bindings;

        public UUIRect()
        {
            _bindings = new BindingCollection(this);
        }

        public BindingCollection Bindings
        {
            get
            {
                return _bindings;
            }
        }

        public bool isVisible
        {
            // activeSelf reads only this object's own flag, so it stays true under an inactive
            // parent.
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
