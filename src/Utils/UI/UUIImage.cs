using UnityEngine;
using UnityEngine.UI;

namespace Utils.UI
{
    /// <summary>
    /// Registers the bindable image under the BindControl menu; visibility maps to the game object's
    /// own active flag.
    /// </summary>
    [AddComponentMenu("BindControl/UUIImage")]
    public class UUIImage : UnityEngine.UI.Image, IBindable
    {
        private BindingCollection _bindings;

        public UUIImage()
        {
            // Built in the constructor so Bindings is never null, even before Awake runs.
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
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
