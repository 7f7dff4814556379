/*
 * Turns any value into its ToString text, ignoring the declared source type.
 */
using System;

namespace Utils.UI
{
    public class ConvertString : IConvert
    {
        public ConvertString()
        {            
        }

        public object Convert(object source, Type sourceType)
        {
            // Null is passed through as null instead of calling ToString on it.
            if (source == null)
            {
                return null;
            }

            return source.ToString();
        }
        
        public object ConvertBack(object source, Type destType)
        {
            return null;
        }
    }
}
