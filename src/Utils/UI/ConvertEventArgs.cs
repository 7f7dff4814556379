/*
 * Carries a value and the type it should become; Value stays settable so a handler can replace it,
 * while DesiredType is fixed at construction.
 */
using System;

namespace Utils.UI
{
    public class ConvertEventArgs : EventArgs
    {
        #region Constructors

        public ConvertEventArgs(object value, Type desiredType)
        {
            Value = value;
            DesiredType = desiredType;
        }

        #endregion Constructors

        #region Properties

        public Type DesiredType { get; private set; }

        public object Value { get; set; }

        #endregion Properties
    }
}
