/*
 * Side navigation panel whose buttons ask the main window to slide to the service, notice or
 * settings page, open the configured home URL in the default browser, or log out. Each page change
 * goes through MainWindow.NavigateToPage and is skipped when the application's main window is not
 * a MainWindow. Logout runs in a fixed order after confirmation: clear stored credentials and
 * auto-login, dispose the shared App.State, disconnect any VPN connection, then return to the
 * login view. The login ID label follows App.State through a PropertyChanged subscription made in
 * the constructor.
 */
using Telsavex.Core.Security;
using Telsavex.Core.Services;
using Telsavex.Core.Utils;
using Soltatra.App.Constants;
using Soltatra.App.Navigation;
using Soltatra.App.Services;
using Soltatra.App.Services.Interface;
using Soltatra.App.ViewModels;
using Soltatra.App.Views.MessageBox;
using MaterialDesignThemes.Wpf;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Soltatra.App.Views.Fragments
{
    public partial class NavigationPanel : UserControl
    {
        private readonly IDialogService _dialogService;
        public NavigationPanel()
        {
            InitializeComponent();
            _dialogService = new DialogService();

            // Only CurrentUserId notifications are acted on, and the label takes the value read at
            // the moment of the notification.
            App.State.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(AppState.CurrentUserId))
                {
                    txtLoginID.Text = App.State.CurrentUserId;
                }
            };
        }

        private async void ServiceButton_Click(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                // Window에서 NavigateToPage 메서드가 처리하도록 페이지 전환 위임
                await window.NavigateToPage(PageFactory.CreateServiceEntry());
            }
        }

        private async void NoticeButton_Click(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                await window.NavigateToPage(new NoticeView());
            }
        }

        private async void SettingButton_Click(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                await window.NavigateToPage(new SettingView());
            }
        }

        private void HomePageLink_Click(object sender, RoutedEventArgs e)
        {
            // Nothing opens while HomeURL is empty.
            if (string.IsNullOrEmpty(SecureSettings.Options.HomeURL)) return;
            // UseShellExecute lets the shell open the URL with the default browser instead of
            // trying to start it as an executable.
            Process.Start(new ProcessStartInfo(SecureSettings.Options.HomeURL) { UseShellExecute = true });
        }

        private async void Logout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A declined confirmation returns before any setting or state is touched.
                bool result = _dialogService.ShowConfirm(AppConstants.PopupMessages.LogoutConfirm);

                if (!result)
                {
                    return;
                }

                // Nothing is cleared unless the main window is a MainWindow, so the logout steps
                // only run where navigation back to the login view is possible.
                if (Application.Current.MainWindow is MainWindow window)
                {
                    // 인증 정보를 초기화합니다.
                    SecureSettings.Update(s =>
                    {
                        // Tokens, the auto-login flag and ID, and the member type are all cleared
                        // in one Update call.
                        s.AccessToken = string.Empty;
                        s.RefreshToken = string.Empty;
                        s.IsAutoLogin = false;
                        s.AutoLoginId = string.Empty;
                        s.MemberType = string.Empty;
                    });

                    // 계정별 정보를 모두 초기화합니다.
                    App.State.Dispose();

                    // 연결중이면 끊어줍니다.
                    if (VpnConnection.Instance != null)
                    {
                        // The disconnect is awaited so it finishes before the login view is shown.
                        await VpnConnection.Instance.DisconnectAsync();
                    }
                    // 로그인 화면으로 돌아갑니다.
                    await Application.Current.Dispatcher.InvokeAsync(async () =>
                    {
                        await window.NavigateToPage(new LoginView());
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure at any step is logged and swallowed; steps completed before it stay in
                // effect.
                LogManager.Instance.Log($"Logout Error {ex.Message}");
            }
        }
    }
}
