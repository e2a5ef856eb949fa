/*
 * An owned dialog, hidden from the taskbar, that lists message lines and centers itself over its
 * owner once loaded. Its confirm button closes it with DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// AlertBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AlertBox : Window
    {
        public AlertBox(Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };
        }
        /// <summary>
        /// Each array element becomes one item in messagesPanel; the parameterless constructor
        /// leaves the list unset.
        /// </summary>
        public AlertBox(string[] message, Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };
            messagesPanel.ItemsSource = message;
        }

        private void UpdatePosition()
        {
            if (Owner == null) return;

            // Layout is forced so that ActualWidth and ActualHeight are measured. For example, an
            // owner at Left 100 and 800 wide with a 400-wide box gives Left 300.
            UpdateLayout();
            Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
            Top = Owner.Top + (Owner.ActualHeight - ActualHeight) / 2;
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult requires the box to have been opened with ShowDialog.
            this.DialogResult = true;
            Close();
        }
    }

}
