namespace Utils.UI
{
    /// <summary>
    /// A control that keeps the bindings made on it.
    /// </summary>
    public interface IBindable
    {
        BindingCollection Bindings { get; }
    }
}
