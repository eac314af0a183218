/*
 * Drop-down parameter variant with no behaviour of its own; the constructor hands every argument
 * to DropDownParameterDefinition unchanged.
 */
using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    public class ComboParameterDefinition : DropDownParameterDefinition
    {
        public ComboParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter, Func<IDictionary<string, string>> valuesGenerator)
            : base(group, isEnabledValueAdapter, valueAdapter, valuesGenerator)
        {

        }
    }
}
