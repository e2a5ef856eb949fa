using System;
using System.Windows;

namespace Soltatra.App.Views
{
    public partial class TrayMenu : Window
    {
        public TrayMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the menu with its bottom-right corner at the given screen point.
        /// </summary>
        public void ShowAt(double x, double y)
        {
            Show();
            Left = x - ActualWidth;
            Top = y - ActualHeight;
            Activate();
        }

        private void Window_Deactivated(object? sender, EventArgs e)
        {
            Hide();
        }
    }
}
