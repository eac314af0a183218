/*
 * A filter text box whose template supplies a TextBox named PART_TextBox. The Text property binds
 * two-way by default and sets IsFilterActive whenever it holds non-blank text. The inner box's
 * text decides whether its watermark shows. ClearFilterCommand empties Text, and focus arriving on
 * the control itself is forwarded to the inner box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SharedResources;
using Utils;

namespace Launcher.Controls {
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public class FilterBox : Control {

        public FilterBox() {
            // Setting Text to "" triggers the change callback, which turns IsFilterActive off
            // because the text is blank.
            ClearFilterCommand = new RelayCommand(() => Text = "");
        }

        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(FilterBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));

        public bool IsFilterActive {
            get { return (bool)GetValue(IsFilterActiveProperty); }
            set { SetValue(IsFilterActiveProperty, value); }
        }
        public static readonly DependencyProperty IsFilterActiveProperty =
            DependencyProperty.Register("IsFilterActive", typeof(bool), typeof(FilterBox), new PropertyMetadata(false));

        public string Hint {
            get { return (string)GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.Register("Hint", typeof(string), typeof(FilterBox), new PropertyMetadata(null));

        TextBox _textBoxPart;

        public ICommand ClearFilterCommand { get; set; }

        /// <summary>
        /// Runs on every Text change. Example: "  " leaves the filter inactive, while "ab"
        /// activates it.
        /// </summary>
        static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var filterBox = (FilterBox)dependencyObject;
            filterBox.IsFilterActive = !string.IsNullOrWhiteSpace(filterBox.Text);
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The part is optional. With no matching TextBox, watermark updates, focus forwarding
            // and SelectAll are skipped.
            _textBoxPart = Template.FindName("PART_TextBox", this) as TextBox;
            if (_textBoxPart != null)
                _textBoxPart.TextChanged += (sender, args) => WatermarkService.SetShow(_textBoxPart, string.IsNullOrWhiteSpace(_textBoxPart.Text));
        }

        protected override void OnGotFocus(RoutedEventArgs e) {
            // Acts only when focus is not already inside the text box. It marks the event handled,
            // moves focus into the box and refreshes the watermark for its current text.
            if (_textBoxPart != null && !_textBoxPart.IsKeyboardFocusWithin) {
                e.Handled = true;
                _textBoxPart.Focus();
                WatermarkService.SetShow(_textBoxPart, string.IsNullOrWhiteSpace(_textBoxPart.Text));
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            base.OnPreviewGotKeyboardFocus(e);
        }

        public void SelectAll() {
            if (_textBoxPart != null)
                _textBoxPart.SelectAll();
        }
    }
}
