/*
 * An overlay control whose IsOpen dependency property drives both its visibility and the
 * SpinStoryboard resource. Opening shows the control and starts the storyboard; closing collapses
 * it and stops the storyboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// Loading.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Loading : UserControl
    {
        private Storyboard _spin;
        public Loading()
        {
            InitializeComponent();
            // FindResource throws if the key is not found, so SpinStoryboard must be defined in
            // resources this control can reach.
            _spin = (Storyboard)FindResource("SpinStoryboard");
        }

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(
                "IsOpen",
                typeof(bool),
                typeof(Loading),
                new PropertyMetadata(false, OnIsOpenChanged)
            );

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        /// <summary>
        /// Runs only when the value actually changes, so the default false does not collapse the
        /// control at creation.
        /// </summary>
        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var loading = (Loading)d;
            var open = (bool)e.NewValue;

            loading.Visibility = open ? Visibility.Visible : Visibility.Collapsed;

            if (open)
                loading._spin?.Begin();
            else
                loading._spin?.Stop();
        }
    }


}
