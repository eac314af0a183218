/*
 * A lookless control that holds an icon geometry and a label for a template to render. It has no
 * behaviour of its own, and both values are dependency properties so they can be bound or styled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Content written between the element's XAML tags is assigned to Label.
    /// </summary>
    [ContentProperty("Label")]
    public class ActionSelectorItem : Control
    {
        public static readonly DependencyProperty IconGeometryProperty = 
            DependencyProperty.Register(
            "IconGeometry", 
            typeof(Geometry), 
            typeof(ActionSelectorItem), 
            new PropertyMetadata(null));

        public static readonly DependencyProperty LabelProperty = 
            DependencyProperty.Register(
            "Label", 
            typeof (object),
            typeof (ActionSelectorItem), 
            new PropertyMetadata(null));

        public Geometry IconGeometry
        {
            get { return (Geometry) GetValue(IconGeometryProperty); }
            set { SetValue(IconGeometryProperty, value); }
        }

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }
}
