/*
 * A confirm and cancel dialog like ConfirmBoxType1 but without an id row. It shows message lines,
 * centers over its owner after loading, and exposes the answer through Result.
 */
using System.Windows;
using System.Windows.Controls;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// ConfirmBoxType2.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ConfirmBoxType2 : Window
    {
        /// <summary>
        /// Defaults to false, so any close other than through Confirm counts as a cancel.
        /// </summary>
        public bool Result { get; private set; }
        public ConfirmBoxType2(string[] messages, Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };
            messagesPanel.ItemsSource = messages;
        }

        private void UpdatePosition()
        {
            if (Owner == null) return;

            UpdateLayout();
            // For example, an owner at Top 50 and 600 high with a 200-high box gives Top 250.
            Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
            Top = Owner.Top + (Owner.ActualHeight - ActualHeight) / 2;
        }
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            Close();
        }
    }
}
