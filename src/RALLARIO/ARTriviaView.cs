using UnityEngine;
using Utils.UI;

namespace RALLARIO
{
    /// <summary>
    /// Component to handle a trivia with three response.
    /// </summary>
    public class ARTriviaView : MonoBehaviour
    {
        // COMPONENTS...
        [SerializeField]
        private ARTriviaButton _buttonA = null;
        /// <summary>
        /// Buttons A, B and C are indices 0, 1 and 2 for ARTriviaViewModel's clicks and marks.
        /// Swapping the references swaps which answer is which.
        /// </summary>
        [SerializeField]
        private ARTriviaButton _buttonB = null;
        [SerializeField]
        private ARTriviaButton _buttonC = null;

        [SerializeField]
        private UUIText _textTrivia = null;
        
        /// <summary>
        /// Button 0.
        /// </summary>
        public ARTriviaButton ButtonA { get { return _buttonA; } }
        /// <summary>
        /// Button 1.
        /// </summary>
        public ARTriviaButton ButtonB { get { return _buttonB; } }
        /// <summary>
        /// Button 2.
        /// </summary>
        public ARTriviaButton ButtonC { get { return _buttonC; } }
        /// <summary>
        /// Trivia...
        /// </summary>
        public UUIText TextTrivia { get { return _textTrivia; } }
    }
}
