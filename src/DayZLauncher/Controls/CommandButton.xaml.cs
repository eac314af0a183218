/*
 * Defines a WPF button that carries four extra values for its template to show: a main
 * instruction, a description, an icon and an icon width. Each is a dependency property, so styles,
 * bindings and animations can set it. The class adds no click or command behaviour of its own;
 * that comes unchanged from the base Button.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Launcher.Controls
{
    public class CommandButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Registered with a null default, so an unset instruction reads back as null, not as an
        /// empty string.
        /// </summary>
        public static readonly DependencyProperty MainInstructionProperty = DependencyProperty.Register(
            "MainInstruction",
            typeof (string),
            typeof (CommandButton),
            new PropertyMetadata(default(string)));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description",
            typeof (string),
            typeof (CommandButton),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Any ImageSource is accepted; the default is null, meaning no image is set.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon",
            typeof (ImageSource),
            typeof (CommandButton),
            new PropertyMetadata(default(ImageSource)));

        /// <summary>
        /// Defaults to 0.0 (default(double)) until a caller or style assigns a width.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register(
            "IconWidth",
            typeof (double),
            typeof (CommandButton),
            new PropertyMetadata(default(double)));

        /// <summary>
        /// The localizability attributes mark the instruction as button text and the description as
        /// body text that localization tools may read and change, while Icon and IconWidth are
        /// excluded from localization.
        /// </summary>
        [Localizability(LocalizationCategory.Button, Modifiability = Modifiability.Modifiable, Readability = Readability.Readable)]
        public string MainInstruction
        {
            get { return (string) GetValue(MainInstructionProperty); }
            set { SetValue(MainInstructionProperty, value); }
        }

        [Localizability(LocalizationCategory.Text, Modifiability = Modifiability.Modifiable, Readability = Readability.Readable)]
        public string Description
        {
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        [Localizability(LocalizationCategory.Ignore)]
        public ImageSource Icon
        {
            get { return (ImageSource) GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        [Localizability(LocalizationCategory.Ignore)]
        public double IconWidth
        {
            get { return (double) GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }
    }
}
