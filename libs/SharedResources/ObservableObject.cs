/*
 * Raises PropertyChanged for bindable values. Each setter compares the new value with the stored
 * one, stores it and then notifies under a name. That name comes from the calling member, from a
 * property expression or from a NotifyingProperty holder. The typed holder overload notifies even
 * for an equal value unless silent, while the other setters notify only on a real change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace SharedResources
{
    /// <summary>
    /// Base of the launcher's bindable objects: raises <see cref="PropertyChanged"/> for values kept in
    /// backing fields or in <see cref="NotifyingProperty{T}"/> holders.
    /// </summary>
    [DataContract]
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the default comparer finds the values equal; the
        /// name defaults to the calling property's name.
        /// </summary>
        protected virtual bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        protected T GetValue<T>(NotifyingProperty<T> property)
        {
            return property.Value;
        }

        /// <summary>
        /// The lambda body must be a member access such as () =&gt; Name; any other body makes the
        /// cast throw InvalidCastException.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return SetValue(ref field, value, ((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>Stores the value and raises PropertyChanged unless <paramref name="silent"/>; returns whether the value changed.</summary>
        protected virtual bool SetValue<T>(NotifyingProperty<T> property, T value, bool silent = false)
        {
            var changed = !EqualityComparer<T>.Default.Equals(property.Value, value);
            property.Value = value;
            if (!silent)
                NotifyPropertyChanged(property.Name);
            return changed;
        }

        protected object GetValue(NotifyingProperty property)
        {
            return property.Value;
        }

        /// <summary>
        /// Compares with object.Equals, so boxed values with equal content count as unchanged and
        /// raise nothing.
        /// </summary>
        protected bool SetValue(NotifyingProperty property, object value, bool raiseEvents = true)
        {
            if (Equals(property.Value, value))
                return false;
            property.Value = value;
            if (raiseEvents)
                NotifyPropertyChanged(property.Name);
            return true;
        }
    }
}
