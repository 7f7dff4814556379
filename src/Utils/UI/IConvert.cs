using System;

namespace Utils.UI
{
    public delegate void ConvertEventHandler(object sender, ConvertEventArgs e);

    /// <summary>
    /// Converts a value of sourceType to the converter's own type.
    /// </summary>
    public interface IConvert
    {
        object Convert(object source, Type sourceType);

        object ConvertBack(object source, Type destType);
    }
}
