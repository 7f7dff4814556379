using UnityEngine;
using UnityEngine.UI;

namespace Utils.UI
{
    /// <summary>
    /// Registers the bindable button under the BindControl menu; visibility maps to the game object's
    /// own active flag.
    /// </summary>
    [AddComponentMenu("BindControl/UUIButton")]
    public class UUIButton : UnityEngine.UI.Button, IBindable
    {
        private BindingCollection _bindings;

        public UUIButton()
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

        /// <summary>
        /// The text of its child Text.
        /// </summary>
        public string label
        {
            get { return GetComponentInChildren<Text>(true).text; }
            set { GetComponentInChildren<Text>(true).text = value; }
        }

        /// <summary>
        /// The sprite of its own Image.
        /// </summary>
        public Sprite sprite
        {
            get { return GetComponent<Image>().sprite; }
            set { GetComponent<Image>().sprite = value; }
        }

        public bool isVisible
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
