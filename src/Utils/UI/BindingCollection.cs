using System.Collections.ObjectModel;

namespace Utils.UI
{
    /// <summary>
    /// The bindings made on one control.
    /// </summary>
    public class BindingCollection : Collection<Binding>
    {
        public BindingCollection(IBindable owner)
        {
        }
    }
}
