// Replacement for the MaterialDesignThemes package (not served by the registry): the controls and
// the attached property that the pages use, as plain WPF controls without the Material look.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>A content control with an icon slot; EditDataBasePage keeps a row id in Icon.</summary>
    public class Chip : ContentControl
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Chip));

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
    }

    /// <summary>Hosts the page content.</summary>
    public class DrawerHost : ContentControl
    {
    }

    /// <summary>A message bar that is shown while IsActive is true.</summary>
    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(Snackbar),
                new PropertyMetadata(false, (d, e) => ((Snackbar)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }

    /// <summary>The hint text of an input box.</summary>
    public static class HintAssist
    {
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist));

        public static void SetHint(DependencyObject element, object value)
        {
            element.SetValue(HintProperty, value);
        }

        public static object GetHint(DependencyObject element)
        {
            return element.GetValue(HintProperty);
        }
    }
}
