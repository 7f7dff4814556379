/*
 * Lets other components set the dialog text and button labels on the DialogBoxViewModel of the
 * same GameObject. That model is fetched in Awake, so the setters must be called after Awake.
 */
using System;
using UnityEngine;

namespace RALLARIO
{
    public class DialogBoxController : MonoBehaviour
    {

        /// <summary>
        /// Public callbacks assigned by the owner, as AugmentedRealityController does for the left
        /// button; nothing in this class invokes them.
        /// </summary>
        public Action onClickLeft;
        public Action onClickRight;

        DialogBoxViewModel _viewModel;

        private void Awake()
        {
            _viewModel = GetComponent<DialogBoxViewModel>();
        }

        internal void SetDialog(string p)
        {
            _viewModel.dialog = p;
        }

        public void SetRightButtonLabel(string p)
        {
            _viewModel.rightLabel = p;
        }

        public void SetLeftButtonLabel(string p)
        {
            _viewModel.leftLabel = p;
        }
    }
}
