/*
 * Integer-valued parameter that shows its number to the view as a string and stores it as an int
 * through an IValueAdapter<int>. Adapter notifications are re-raised as Value changes. Minimum,
 * Maximum and Increment are stored for the view, and the Value setter does not apply them.
 */
namespace Launcher.ViewModels.Parameters
{
    public class IntegerValueParameterDefinition : BasicParameterDefinition, IBasicParameterDefinition
    {
        private readonly IValueAdapter<int> _valueAdapter;
        private int _maximum;
        private int _minimum;
        private int _increment = 1;

        public IntegerValueParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<int> valueAdapter)
            : base(group, isEnabledValueAdapter)
        {
            _valueAdapter = valueAdapter;
            // The subscription lasts for the object's lifetime, because this adapter cannot be
            // replaced later.
            _valueAdapter.PropertyChanged += (sender, args) =>
            {
                NotifyPropertyChanged("Value");
            };
        }

        public string Value
        {
            get
            {
                return _valueAdapter.Value.ToString();
            }
            set
            {
                int intValue;

                // Text that is not a whole number, such as 4.5 or an empty string, is dropped
                // without error and the stored value stays.
                if (!int.TryParse(value, out intValue))
                {
                    return;
                }

                if (_valueAdapter.Value != intValue)
                {
                    _valueAdapter.Value = intValue;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        public int Minimum
        {
            get { return _minimum; }
            set
            {
                SetValue(ref _minimum, value, "Minimum");
            }
        }

        public int Maximum
        {
            get { return _maximum; }
            set
            {
                SetValue(ref _maximum, value, "Maximum");
            }
        }

        public int Increment
        {
            get { return _increment; }
            set
            {
                SetValue(ref _increment, value, "Increment");
            }
        }

        public override string ToString()
        {
            // Both the switch and the value pass through Quote. For example, CommandLineParameter
            // cpuCount with value 4 gives -cpuCount=4.
            return "-" + Quote(CommandLineParameter) + "=" + Quote(Value);
        }
    }
}
