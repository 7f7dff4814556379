using UnityEngine;
using Utils;
using Utils.Culture;

namespace RALLARIO
{
    /// <summary>
    /// Selects the app's language, then moves on to the home layer, this layer's child.
    /// </summary>
    public class LanguageBehaviour : MonoBehaviour
    {
        public void SelectLanguage(string code)
        {
            LocalizationManager.instance.language = code;
            GetComponent<NavLayer>().handler.PushCurrentChild();
        }
    }
}
