/*
 * Shows every message box with the main window as owner. Alerts and confirms go through ShowModal
 * and block; the connecting and disconnecting boxes go through ShowModeless and return at once.
 * Both dim the main window before showing and undim it when the box closes.
 */
using Soltatra.App.Services.Interface;
using Soltatra.App.Views;
using Soltatra.App.Views.MessageBox;

using System.Windows;

namespace Soltatra.App.Services
{
    /// <summary>
    /// Shows the message boxes over the main window, dimming it while each is open.
    /// </summary>
    public class DialogService : IDialogService
    {
        private static Window Owner => Application.Current.MainWindow;

        public void ShowAlert(string message) => ShowModal(new AlertBox(message.Split('\n'), Owner));

        public bool ShowConfirm(string message) => ShowModal(new ConfirmBoxType2(message.Split('\n'), Owner)).Result;

        public bool ShowConfirm(string id, string message) =>
            ShowModal(new ConfirmBoxType1(id, message.Split('\n'), Owner)).Result;

        public ConnectingBox ShowConnecting() => ShowModeless(new ConnectingBox(Owner));

        public DisConnectingBox ShowDisconnecting() => ShowModeless(new DisConnectingBox(Owner));

        private static T ShowModal<T>(T box) where T : Window
        {
            Dim(true);
            try
            {
                box.ShowDialog();
            }
            finally
            {
                // In finally so the main window is undimmed even when ShowDialog throws.
                Dim(false);
            }
            return box;
        }

        private static T ShowModeless<T>(T box) where T : Window
        {
            Dim(true);
            // Show returns at once, so undimming waits for Closed; the caller owns the box and
            // must close it.
            box.Closed += (_, _) => Dim(false);
            box.Show();
            return box;
        }

        private static void Dim(bool show)
        {
            // When the main window is not a MainWindow, nothing is dimmed.
            if (Owner is MainWindow window)
                window.ShowDim(show);
        }
    }
}
