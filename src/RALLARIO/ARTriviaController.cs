using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using Utils.Core;
using Utils.Culture;
using Utils.Data;

namespace RALLARIO
{
    /// <summary>
    /// Asks a card's question from the downloaded trivia file and marks the answer given.
    /// </summary>
    public class ARTriviaController : MonoBehaviour
    {
        public Action onReturn;

        // VIEW MODEL...
        private ARTriviaViewModel _viewModel;

        // STATE...
        private int _answer;
        private bool _interactable;

        void Awake()
        {
            _viewModel = GetComponent<ARTriviaViewModel>();
        }

        /// <summary>
        /// Loads the card's question and answers in the selected language.
        /// </summary>
        public void SetName(string name)
        {
            XMLManager xml = XMLManager.instance;
            xml.Open(FileHelper.PersistentDataPath(Globals.TriviaFile, false));
            XmlNode card = xml.GetChildNode(name);
            XmlNode text = xml.GetChildNode(LocalizationManager.instance.language, card);
            _answer = int.Parse(xml.GetAttribute("answer", card));
            _viewModel.trivia = xml.GetAttribute("question", text);
            _viewModel.responseA = xml.GetAttribute("a", text);
            _viewModel.responseB = xml.GetAttribute("b", text);
            _viewModel.responseC = xml.GetAttribute("c", text);
            _interactable = true;
        }

        /// <summary>
        /// Marks the answer right or wrong, locks the answers and returns after a short wait.
        /// </summary>
        public void OnClick(int index)
        {
            _interactable = false;
            if (index == _answer)
                _viewModel.right = index;
            else
                _viewModel.wrong = index;
            StartCoroutine(Return());
        }

        public bool IsInteractable()
        {
            return _interactable;
        }

        private IEnumerator Return()
        {
            yield return new WaitForSeconds(2f);
            onReturn();
        }
    }
}
