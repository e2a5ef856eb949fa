// Stand-in for the MaterialDesignThemes package's DrawerHost (the package is not served here):
// only what the program uses, a content with a left drawer shown over it while open.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace MaterialDesignThemes.Wpf
{
    public class DrawerHost : ContentControl
    {
        public static readonly RoutedCommand OpenDrawerCommand = new RoutedCommand();
        public static readonly RoutedCommand CloseDrawerCommand = new RoutedCommand();

        public static readonly DependencyProperty IsLeftDrawerOpenProperty =
            DependencyProperty.Register(nameof(IsLeftDrawerOpen), typeof(bool), typeof(DrawerHost));

        public static readonly DependencyProperty LeftDrawerContentProperty =
            DependencyProperty.Register(nameof(LeftDrawerContent), typeof(object), typeof(DrawerHost));

        static DrawerHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));
        }

        public DrawerHost()
        {
            CommandBindings.Add(new CommandBinding(OpenDrawerCommand, (_, _) => IsLeftDrawerOpen = true));
            CommandBindings.Add(new CommandBinding(CloseDrawerCommand, (_, _) => IsLeftDrawerOpen = false));
        }

        public bool IsLeftDrawerOpen
        {
            get => (bool)GetValue(IsLeftDrawerOpenProperty);
            set => SetValue(IsLeftDrawerOpenProperty, value);
        }

        public object? LeftDrawerContent
        {
            get => GetValue(LeftDrawerContentProperty);
            set => SetValue(LeftDrawerContentProperty, value);
        }

        /// <summary>
        /// A click on the dimmed area beside the open drawer closes it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Overlay") is UIElement overlay)
                overlay.MouseLeftButtonUp += (_, _) => IsLeftDrawerOpen = false;
        }
    }
}
