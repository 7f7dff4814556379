/*
 * Converts a string, floating-point, bool or int value to a boxed float, choosing the rule by the
 * source type's name.
 */
using System;

namespace Utils.UI
{
    public class ConvertFloat : IConvert
    {
        public ConvertFloat()
        {            
        }

        public object Convert(object source, Type sourceType)
        {
            float result = 0;

            switch (sourceType.Name)
            {
                case "String":
                    // A string that fails to parse leaves result at 0, so "abc" gives 0f; parsing
                    // follows the current culture.
                    Single.TryParse((string)source, out result);
                    break;

                case "Single":
                case "Float":
                case "Double":
                    // Double values are narrowed to float, so digits beyond float precision are
                    // lost.
                    result = (float)System.Convert.ToDouble(source);
                    break;

                case "Boolean":
                    // true maps to 1 and false to 0.
                    result = ((bool)source ? 1 : 0);
                    break;

                case "Int32":
                    result = (int)source;
                    break;

                default:
                    throw new ExecutionEngineException("Could no convert " + sourceType.Name + " to Float.");
            }

            return result;
        }
        
        public object ConvertBack(object source, Type destType)
        {
            return null;
        }
    }
}
