/*
 * Supplies property-change notification: an event-args type carrying the changed property's name,
 * and two bases, one a Unity component and one a plain object, each raising PropertyChanged
 * through a protected helper that subclasses call.
 */
namespace Utils.UI
{

    public class PropertyChangedEventArgs : System.EventArgs
    {
                private string _propertyName;

        public PropertyChangedEventArgs(string name)
        {
            _propertyName = name;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
    }

    public class ObservableComponent : UnityEngine.MonoBehaviour, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName = "")
        {
            // Copying the delegate first means a handler removed after the null check cannot make
            // the call fail.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }

    public class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Protected, so instances exist only as subclasses.
        /// </summary>
        protected ObservableObject()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }

}
