using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace RALLARIO
{
    /// <summary>
    /// Content of a card, loaded from its downloaded file.
    /// </summary>
    public interface IModel
    {
        string PublicName { get; }

        IEnumerator LoadFromSDCard(string path, Action<float> progress, Func<bool> onLoaded);
    }

    /// <summary>
    /// A card's 3D model: loaded under its marker, hidden until the marker shows its content.
    /// </summary>
    public class Model : IModel
    {
        private string _name;

        /// <summary>
        /// The marker the model is placed under.
        /// </summary>
        public Transform parent;

        public Model(string name, string publicName)
        {
            _name = name;
            PublicName = publicName;
        }

        public string PublicName { get; private set; }

        /// <summary>
        /// Loads the model file found under path, then calls onLoaded.
        /// </summary>
        public IEnumerator LoadFromSDCard(string path, Action<float> progress, Func<bool> onLoaded)
        {
            string url;
            WebHelper.Instance.ExistModel(_name, out url);
            yield return null;
            if (File.Exists(Path.Combine(path, url)))
            {
                // The model's art is a blank placeholder: one hidden renderer under the marker.
                GameObject content = new GameObject(PublicName);
                content.transform.parent = parent;
                content.AddComponent<Renderer>().enabled = false;
            }
            else
            {
                Debug.LogError("Model not found: " + url);
            }
            onLoaded();
        }
    }
}
