/*
 * Parameter whose value is a string kept in a swappable IValueAdapter<string>, with adapter
 * notifications re-raised as Value changes. ToString builds the command-line fragment in one of
 * three forms, chosen by IsRaw and by whether a switch name is set.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Launcher.Properties;

namespace Launcher.ViewModels.Parameters
{
    public class TextValueParameterDefinition : BasicParameterDefinition, IBasicParameterDefinition
    {
        private IValueAdapter<string> _valueAdapter;

        public TextValueParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter,
            IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter)
        {
            ValueAdapter = valueAdapter;
        }

        public bool IsRaw { get; set; }

        public string Value
        {
            get
            {
                return _valueAdapter.Value;
            }
            set
            {
                // Uses ordinal string comparison, so writing text equal to the stored text does
                // nothing.
                if (_valueAdapter.Value != value)
                {
                    _valueAdapter.Value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        public string Tag { get; set; }

        public IValueAdapter<string> ValueAdapter
        {
            get { return _valueAdapter; }
            set
            {
                // Unhook the old adapter before switching. Replacing the adapter does not itself
                // raise a Value change.
                if (_valueAdapter != null)
                {
                    _valueAdapter.PropertyChanged -= OnValueAdapterOnPropertyChanged;
                }
                _valueAdapter = value;

                if (_valueAdapter != null)
                {
                    _valueAdapter.PropertyChanged += OnValueAdapterOnPropertyChanged;
                }
            }
        }

        private void OnValueAdapterOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NotifyPropertyChanged("Value");
        }

        public override string ToString()
        {
            // Raw mode emits the stored text verbatim, with no dash, switch or quoting.
            if (IsRaw)
            {
                return Value;
            }

            if (string.IsNullOrWhiteSpace(CommandLineParameter))
            {
                return Quote(Value);
            }
            // For example, switch profiles with value C:\My Profiles gives -profiles="C:\My
            // Profiles", while a blank switch yields only the quoted value.
            return "-" + Quote(CommandLineParameter) + "=" + Quote(Value);
        }
    }
}
