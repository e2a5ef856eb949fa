/*
 * A two-button confirmation dialog that shows an optional id row and message lines and centers
 * itself over its owner once loaded. It reports the choice through Result instead of DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// ConfirmBoxType1.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ConfirmBoxType1 : Window
    {
        /// <summary>
        /// Stays false until Confirm is clicked, so closing the window any other way reads as a
        /// cancel.
        /// </summary>
        public bool Result { get; private set; }
        public ConfirmBoxType1(string id,string[] messages, Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };

            // A null, empty or whitespace id collapses the id row, but the text is still assigned.
            if (string.IsNullOrWhiteSpace(id))
            {
                pnlID.Visibility = Visibility.Collapsed;
            }
            txtID.Text = id;
            messagesPanel.ItemsSource = messages;
        }

        private void UpdatePosition()
        {
            if (Owner == null) return;

            UpdateLayout();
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
