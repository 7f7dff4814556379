using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace Utils.UI
{
    /// <summary>
    /// Binds control properties to observable sources and control events to commands.
    /// </summary>
    public static class BindingManager
    {
        private static readonly Dictionary<Type, IConvert> _converters = new Dictionary<Type, IConvert>
        {
            { typeof(bool), new ConvertBoolean() },
            { typeof(float), new ConvertFloat() },
            { typeof(int), new ConvertInteger() },
            { typeof(string), new ConvertString() }
        };

        /// <summary>
        /// Sets control.property from source.member whenever the source raises PropertyChanged
        /// for it; nothing is pushed at bind time.
        /// </summary>
        public static Binding BindControl(object control, string property, INotifyPropertyChanged source, string member)
        {
            Binding binding = new Binding(control, FindProperty(control.GetType(), property), source, FindProperty(source.GetType(), member));
            IBindable bindable = control as IBindable;
            if (bindable != null)
            {
                bindable.Bindings.Add(binding);
            }
            source.PropertyChanged += binding.OnPropertyChanged;
            return binding;
        }

        /// <summary>
        /// Each invocation of ev runs command when it can execute.
        /// </summary>
        public static void BindCommand(UnityEvent ev, ICommand command)
        {
            ev.AddListener(() =>
            {
                if (command.CanExecuteCommand(null, null, null))
                {
                    command.ExecuteCommand(null, null, null);
                }
            });
        }

        /// <summary>
        /// The public instance property of that name declared nearest to type.
        /// </summary>
        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            throw new MissingMemberException(type.Name, name);
        }

        /// <summary>
        /// Converts value to destType with the matching IConvert when it is not already of that type.
        /// </summary>
        internal static object Convert(object value, Type destType)
        {
            IConvert converter;
            if (value != null && !destType.IsInstanceOfType(value) && _converters.TryGetValue(destType, out converter))
            {
                return converter.Convert(value, value.GetType());
            }
            return value;
        }
    }
}
