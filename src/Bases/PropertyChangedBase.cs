/*
 * Raises PropertyChanged for a view model, given either the property name as a string or a lambda
 * that names the property; the lambda form resolves the name and then calls the string overload.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Telravio.Ui.Base.Bases
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(String propertyName)
        {
            // The local copy keeps the event from turning null between the test and the call.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            var propertyName = GetPropertyName(property);
            NotifyPropertyChanged(propertyName);
        }

        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            // For () => Title this yields "Title"; a field, a method call or a boxing conversion
            // (T is object and the property a value type) does not match and throws.
            if (property.Body is MemberExpression memberExpression
               &&
               memberExpression.Member is PropertyInfo propertyInfo)
            {
                return propertyInfo.Name;
            }

            throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
        }
    }
}
