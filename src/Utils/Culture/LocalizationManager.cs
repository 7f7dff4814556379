using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Utils.Culture
{
    /// <summary>
    /// Texts from the embedded Localization.xml in the selected language; a missing key gives the key.
    /// </summary>
    public class LocalizationManager : Singleton<LocalizationManager>
    {
        private Dictionary<string, XmlElement> _texts = new Dictionary<string, XmlElement>();

        public LocalizationManager()
        {
            language = "en";

            XmlDocument xml = new XmlDocument();
            using (Stream stream = typeof(LocalizationManager).Assembly.GetManifestResourceStream("Localization.xml"))
            {
                xml.Load(stream);
            }
            foreach (XmlElement text in xml.DocumentElement.GetElementsByTagName("Text"))
            {
                _texts[text.GetAttribute("key")] = text;
            }
        }

        /// <summary>
        /// Code of the selected language: "en", "es", "esl" or "cr".
        /// </summary>
        public string language { get; set; }

        public string Get(string key)
        {
            XmlElement text;
            if (_texts.TryGetValue(key, out text) && text.HasAttribute(language))
            {
                return text.GetAttribute(language);
            }
            return key;
        }
    }
}
