using UnityEngine;
using UnityEngine.UI;

namespace Utils.UI
{
    /// <summary>
    /// Registers the bindable input field under the BindControl menu; visibility maps to the game
    /// object's own active flag.
    /// </summary>
    [AddComponentMenu("BindControl/UUIInputField")]
    public class UUIInputField : UnityEngine.UI.InputField, IBindable
    {
        private BindingCollection _bindings;

        public UUIInputField()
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
