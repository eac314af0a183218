/*
 * Base view model for one launcher command-line option. It holds display texts, visibility and
 * editing flags, and an enabled state that lives in an IValueAdapter<bool> rather than in a field.
 * IsEnabled reads and writes that adapter, and the adapter's notifications are turned into
 * IsEnabled changes, so an outside change to the backing setting updates bound views. ToString
 * renders the bare switch as -name, and Quote is the shared helper subclasses use when they append
 * a value.
 */
using System;
using System.ComponentModel;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Parameters
{
    public class BasicParameterDefinition : ViewModel, IBasicParameterDefinition
    {
        private string _commandLineParameter;
        private string _description;
        private string _displayText;
        private string _exampleText;

        private IValueAdapter<bool> _isEnabledValueAdapter;
        private bool _isFavorite;
        private string _subNote;
        private bool _ignore;

        public BasicParameterDefinition(ParameterGroup parameterGroup, IValueAdapter<bool> isEnabledValueAdapter)
        {
            Group = parameterGroup;
            // Goes through the property setter so the change handler is attached to the adapter.
            IsEnabledValueAdapter = isEnabledValueAdapter;
        }

        public BasicParameterDefinition(ParameterGroup parameterGroup, ParameterDisplayData data, IValueAdapter<bool> isEnabledValueAdapter)
        {
            Group = parameterGroup;
            IsEnabledValueAdapter = isEnabledValueAdapter;

            // The display texts are copied once, and later changes to data are not seen here.
            DisplayText = data.DisplayText;
            Description = data.Description;
            SubNote = data.Note;
            ExampleText = data.Example;
        }

        public IValueAdapter<bool> IsEnabledValueAdapter
        {
            get { return _isEnabledValueAdapter; }
            set
            {
                // Detach from the previous adapter first, so a replaced adapter can no longer
                // raise IsEnabled here. Null is accepted and simply leaves no subscription.
                if (_isEnabledValueAdapter != null)
                {
                    _isEnabledValueAdapter.PropertyChanged -= IsEnabledValueAdapterOnPropertyChanged;
                }    
                _isEnabledValueAdapter = value;

                if (_isEnabledValueAdapter != null)
                {
                    _isEnabledValueAdapter.PropertyChanged += IsEnabledValueAdapterOnPropertyChanged;
                }
            }
        }

        public string SubNote
        {
            get { return _subNote; }
            set
            {
                SetValue(ref _subNote, value, "SubNote");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                 SetValue(ref _description, value, "Description");
            }
        }

        public string ExampleText
        {
            get { return _exampleText; }
            set
            {
                SetValue(ref _exampleText, value, "ExampleText");
            }
        }

        public bool Ignore
        {
            get { return _ignore; }
            set
            {
                SetValue(ref _ignore, value, "Ignore");
            }
        }

        public string SurrogateName { get; set; }

        public string Id
        {
            // SurrogateName, when set, takes over as the identity. For example, a null
            // SurrogateName with CommandLineParameter nosplash gives Id nosplash.
            get { return SurrogateName ?? CommandLineParameter; }
        }

        public bool IsEnabled
        {
            // An adapter must be set, because there is no local fallback field.
            get { return _isEnabledValueAdapter.Value; }
            set
            {
                // Writes only on a real change. The adapter may signal as well, so one write can
                // raise IsEnabled twice.
                if (_isEnabledValueAdapter.Value != value)
                {
                    _isEnabledValueAdapter.Value = value;
                    NotifyPropertyChanged("IsEnabled");
                }
            }
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                SetValue(ref _isFavorite, value, "IsFavorite");
            }
        }

        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                SetValue(ref _displayText, value, "DisplayText");
            }
        }

        public string CommandLineParameter
        {
            get { return _commandLineParameter; }
            set
            {
                SetValue(ref _commandLineParameter, value, "CommandLineParameter");
            }
        }

        public ParameterGroup Group { get; private set; }

        private bool _isVisible = true;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                SetValue(ref _isVisible, value, "IsVisible");
            }
        }

        private bool _isEditable = true;

        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                SetValue(ref _isEditable, value, "IsEditable");
            }
        }

        private bool _isAlwaysPresent;

        public bool IsAlwaysPresent
        {
            get { return _isAlwaysPresent; }
            set
            {
                SetValue(ref _isAlwaysPresent, value, "IsAlwaysPresent");
            }
        }
        private void IsEnabledValueAdapterOnPropertyChanged(object sender,
            PropertyChangedEventArgs propertyChangedEventArgs)
        {
            NotifyPropertyChanged("IsEnabled");
        }

        public override string ToString()
        {
            // A definition without a switch name renders as an empty string rather than a lone
            // dash.
            if (CommandLineParameter == null)
            {
                return "";
            }
            return "-" + CommandLineParameter;
        }

        /// <summary>
        /// Wraps the text in double quotes only when it contains a space, and strips any quotes
        /// inside first. Null gives an empty string, C:\Games stays as is, and My "Mods" Dir
        /// becomes "My Mods Dir".
        /// </summary>
        protected static string Quote(string stringToBeQuoted)
        {
            string str = stringToBeQuoted ?? "";
            if (str.IndexOf(" ", StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                return str;
            }
            var t = str.Replace("\"", "");
            return $"\"{t}\"";
        }
    }
}
