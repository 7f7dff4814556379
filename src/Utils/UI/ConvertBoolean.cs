/*
 * Converts a string, floating-point, bool or int value to a boxed bool, choosing the rule by the
 * source type's name.
 */
using System;

namespace Utils.UI
{
    public class ConvertBoolean : IConvert
    {
        public ConvertBoolean()
        {            
        }

        /// <summary>
        /// The switch is on the source type's name; any other type name throws.
        /// </summary>
        public object Convert(object source, Type sourceType)
        {
            bool result = false;

            switch (sourceType.Name)
            {
                case "String":
                    // Only a case-insensitive match counts, so "True" gives true while "yes" or
                    // "1" gives false.
                    result = ((string)source).ToLower() == "true";
                    break;

                case "Single":
                case "Float":
                case "Double":
                    // Any nonzero value is true, so 0.5 gives true and 0.0 gives false.
                    result = System.Convert.ToDouble(source) != 0;
                    break;

                case "Boolean":
                    result = (bool)source;
                    break;

                case "Int32":
                    // Same rule as the floating-point case: -3 gives true and 0 gives false.
                    result = ((int)source == 0 ? false : true);
                    break;

                default:
                    throw new ExecutionEngineException("Could no convert " + sourceType.Name + " to Boolean.");
            }

            return result;
        }
        
        public object ConvertBack(object source, Type destType)
        {
            return null;
        }
    }
}
