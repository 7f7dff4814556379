/*
 * Converts a string, floating-point, bool or int value to a boxed int, picking the rule from the
 * source type's name.
 */
using System;

namespace Utils.UI
{
    public class ConvertInteger : IConvert
    {
        public ConvertInteger()
        {            
        }

        public object Convert(object source, Type sourceType)
        {
            int result = 0;

            switch (sourceType.Name)
            {
                case "String":
                    // Unparseable text, including decimals such as "2.5", leaves result at 0.
                    Int32.TryParse((string)source, out result);
                    break;

                case "Single":
                case "Float":
                case "Double":
                    // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
                    result = (int)System.Convert.ToDouble(source);
                    break;

                case "Boolean":
                    // true maps to 1 and false to 0.
                    result = ((bool)source ? 1 : 0);
                    break;

                case "Int32":
                    result = (int)source;
                    break;

                default:
                    throw new ExecutionEngineException("Could no convert " + sourceType.Name + " to Integer.");
            }
            return result;
        }
        
        public object ConvertBack(object source, Type destType)
        {
            return null;
        }
    }
}
