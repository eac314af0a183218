/*
 * Text parameter whose allowed choices come from a generator delegate.
 */
using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    public class DropDownParameterDefinition : TextValueParameterDefinition
    {
        private readonly Func<IDictionary<string, string>> _valuesGenerator;

        public DropDownParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter, Func<IDictionary<string,string>> valuesGenerator)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
            _valuesGenerator = valuesGenerator;
        }

        public IDictionary<string, string> Values
        {
            // Calls the generator on every read, so each binding read builds a fresh dictionary.
            get { return _valuesGenerator(); }
        }

        public void RefreshValues()
        {
            // There is no cached list to clear; raising the change makes bindings call the
            // generator again.
            NotifyPropertyChanged("Values");
        }
    }
}
