using System;

namespace Utils.UI
{
    public delegate void ConvertEventHandler(object sender, ConvertEventArgs e);

    /// <summary>
    /// Converts a value to the converter's own type; destType is the source value's type.
    /// </summary>
    public interface IConvert
    {
        object Convert(object source, Type destType);

        object ConvertBack(object source, Type destType);
    }
}
