/*
 * Templated WPF control that frames a parameter editor with a title, description, sub-note and
 * usage flags, all stored as dependency properties so the theme template can bind to them. Content
 * written inside the control in XAML becomes ParameterEditor. When the template supplies the named
 * checkbox part, the control moves keyboard focus into the editor whenever that checkbox is
 * hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Launcher.Themes.DefaultStyle.Parameters
{
    [ContentProperty("ParameterEditor")]
    public class TemplateParameterControl : Control
    {
        /// <summary>
        /// These properties have no change callbacks or coercion. They default to null, or false
        /// for the two flags, and the template alone decides how each one is shown.
        /// </summary>
        public static readonly DependencyProperty SubNoteProperty = DependencyProperty.Register("SubNote", typeof (string), typeof (TemplateParameterControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ParameterEditorProperty = DependencyProperty.Register("ParameterEditor", typeof (UIElement), typeof (TemplateParameterControl), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof (string), typeof (TemplateParameterControl), new PropertyMetadata(null));
        public static readonly DependencyProperty IsUsedProperty = DependencyProperty.Register("IsUsed", typeof (bool), typeof (TemplateParameterControl), new PropertyMetadata(false));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof (string), typeof (TemplateParameterControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ParameterNameProperty = DependencyProperty.Register("ParameterName", typeof (string), typeof (TemplateParameterControl), new PropertyMetadata(null));
        public static readonly DependencyProperty IsAlwaysEnabledProperty = DependencyProperty.Register("IsAlwaysEnabled", typeof (bool), typeof (TemplateParameterControl), new PropertyMetadata(false));

        static TemplateParameterControl()
        {
            // Makes the control look up a style keyed by its own type in theme resources. Without
            // a matching style it has no template and shows nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TemplateParameterControl), new FrameworkPropertyMetadata(typeof(TemplateParameterControl)));
        }

        /// <summary>
        /// The CLR wrappers only call GetValue and SetValue. XAML and bindings set the dependency
        /// property directly, so any logic added to these accessors would be bypassed.
        /// </summary>
        public bool IsAlwaysEnabled
        {
            get
            {
                return (bool)GetValue(IsAlwaysEnabledProperty);
            }
            set
            {
                SetValue(IsAlwaysEnabledProperty, value);
            }
        }

        public string SubNote
        {
            get
            {
                return (string) GetValue(SubNoteProperty);
            }
            set
            {
                SetValue(SubNoteProperty, value);
            }
        }

        /// <summary>
        /// Typed as UIElement so that any element can serve as the editor; it is also the target of
        /// the focus move in OnApplyTemplate.
        /// </summary>
        public UIElement ParameterEditor
        {
            get
            {
                return (UIElement) GetValue(ParameterEditorProperty);
            }
            set
            {
                SetValue(ParameterEditorProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string) GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public bool IsUsed
        {
            get
            {
                return (bool)GetValue(IsUsedProperty);
            }
            set
            {
                SetValue(IsUsedProperty, value);
            }
        }

        public string Description
        {
            get
            {
                return (string) GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        public string ParameterName
        {
            get
            {
                return (string) GetValue(ParameterNameProperty);
            }
            set
            {
                SetValue(ParameterNameProperty, value);
            }
        }

        /// <summary>
        /// Runs each time a template is applied, after the base class has built the visual tree
        /// that GetTemplateChild searches.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The part is found by its exact name. If the template lacks it, or the element isn't
            // a CheckBox, no focus handling is attached.
            var checkbox = GetTemplateChild("PART_OverlayChechbox") as CheckBox;
            if (checkbox != null)
            {
                // Fires on every visibility change but acts only when the checkbox becomes hidden.
                // With no editor set, nothing happens.
                checkbox.IsVisibleChanged += ((sender, args) =>
                {
                    if ((bool) args.NewValue == false)
                    {
                        var editor = ParameterEditor;
                        if (editor != null)
                        {
                            // Focus and Keyboard.Focus place focus on the editor itself. MoveFocus
                            // with First then asks for the first focusable element in tab order
                            // from there, which matters when the editor is a container that can't
                            // hold focus itself.
                            editor.Focus();
                            Keyboard.Focus(editor);
                            editor.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                        }
                    }
                });
            }
        }
    }
}
