using Soltatra.App.Views.MessageBox;

namespace Soltatra.App.Services.Interface
{
    public interface IDialogService
    {
        void ShowAlert(string message);
        bool ShowConfirm(string message);
        bool ShowConfirm(string id, string message);
        /// <summary>
        /// Shown without blocking; the caller closes it with Close_Box.
        /// </summary>
        ConnectingBox ShowConnecting();
        DisConnectingBox ShowDisconnecting();
    }
}
