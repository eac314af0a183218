/*
 * Exposes one IApplicationSettings property, picked by lambda or by name, as a bindable typed
 * Value that is read and written through reflection. Writes of null are dropped, so a bound
 * control cannot clear the setting. Any change notification from the settings object is re-raised
 * as a Value change, whichever property it names.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Launcher.Properties;
using Utils;

namespace Launcher.ViewModels.Parameters
{
    public class AppSettingsIgnoreNullValueAdapter<T> : IValueAdapter<T> 
    {
        private readonly IApplicationSettings _appSettings;
        private readonly PropertyInfo _propertyInfo;

        public AppSettingsIgnoreNullValueAdapter(IApplicationSettings appSettings, Expression<Func<IApplicationSettings, T>> expression)
        {
            _appSettings = appSettings;
            // The lambda body must be a direct member access such as s => s.SomeProperty. Any
            // other shape fails the cast, and a field access leaves the PropertyInfo null.
            _propertyInfo = ((MemberExpression)(expression.Body)).Member as PropertyInfo;

            var notifier = appSettings as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += (sender, args) =>
                {
                    OnPropertyChanged("Value");
                };
            }
        }

        public AppSettingsIgnoreNullValueAdapter(IApplicationSettings appSettings, string property)
        {
            _appSettings = appSettings;
            // The name is looked up on the interface type, not the runtime settings type. A name
            // that IApplicationSettings does not declare gives null here.
            _propertyInfo = typeof(IApplicationSettings).GetProperty(property);

            var notifier = appSettings as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += (sender, args) =>
                {
                    OnPropertyChanged("Value");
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
                return (T) _propertyInfo.GetValue(_appSettings);
            }
            set
            {
                // For a non-nullable value-type T this check is always true, so only reference or
                // nullable values are ever skipped.
                if (value!=null)
                {
                    _propertyInfo.SetValue(_appSettings, value);    
                }
                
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
