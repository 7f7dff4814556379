using System.Reflection;

namespace Utils.UI
{
    /// <summary>
    /// Copies a source member to a control property each time the source reports it changed.
    /// </summary>
    public class Binding
    {
        private object _control;
        private PropertyInfo _property;
        private object _source;
        private PropertyInfo _member;

        internal Binding(object control, PropertyInfo property, object source, PropertyInfo member)
        {
            _control = control;
            _property = property;
            _source = source;
            _member = member;
        }

        /// <summary>
        /// Raised with the source value and the control property's type; handlers may replace
        /// the value.
        /// </summary>
        public event ConvertEventHandler Format;

        internal void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _member.Name)
            {
                return;
            }

            object value = _member.GetValue(_source);
            ConvertEventArgs args = new ConvertEventArgs(value, _property.PropertyType);
            var handler = Format;
            if (handler != null)
            {
                handler(this, args);
            }

            _property.SetValue(_control, BindingManager.Convert(args.Value, _property.PropertyType));
        }
    }
}
