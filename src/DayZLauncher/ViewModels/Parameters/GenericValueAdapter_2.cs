/*
 * Exposes one property of any source object as a typed Value through reflection, for binding. When
 * the source implements INotifyPropertyChanged, only its notifications for that same property are
 * re-raised as Value changes. A null source reads as default(T) and silently ignores writes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Utils;

namespace Launcher.ViewModels.Parameters
{
    public class GenericValueAdapter<TSource, T> : IValueAdapter<T> 
    {
        private readonly PropertyInfo _propertyInfo;
        private readonly TSource _source;

        public GenericValueAdapter(TSource source, Expression<Func<TSource, T>> expression)
        {
            _source = source;
            // Requires a lambda like x => x.Prop. A field access leaves this null, and other body
            // shapes fail the cast.
            _propertyInfo = ((MemberExpression) (expression.Body)).Member as PropertyInfo;

            var notifier = source as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += (sender, args) =>
                {
                    // Names are compared exactly, so a notification with a null or empty name,
                    // meaning all properties, is not forwarded.
                    if (args.PropertyName==_propertyInfo.Name)
                    {
                        OnPropertyChanged("Value");    
                    }
                    
                };
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PropertyName
        {
            get { return _propertyInfo.Name; }
        }

        public T Value
        {
            get
            {
                if (_source == null) return default(T);
                return (T) _propertyInfo.GetValue(_source);
            }
            set
            {
                if (_source == null) return;
                _propertyInfo.SetValue(_source, value);
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
