/*
 * The sign-in page. It prefills the ID and check boxes from SecureSettings, passes the button
 * click to LoginViewModel, and turns the view model's Ui signals into alerts or, on success, a
 * move to the service list. When it loads with auto sign-in on, a saved auto sign-in ID and a
 * refresh token, it signs in without input. Unloaded detaches its own handlers and disposes the
 * view model.
 */
using Soltatra.App.Constants;
using Soltatra.App.Navigation;
using Soltatra.App.Services;
using Soltatra.App.Services.Interface;
using Soltatra.App.ViewModels;

using System;
using System.Windows;
using System.Windows.Controls;

using Telsavex.Core.Security;
using Telsavex.Core.UiActions;

namespace Soltatra.App.Views
{
    public partial class LoginView : UserControl
    {
        private readonly LoginViewModel _vm;
        private readonly IDialogService _dialogService;

        public LoginView()
        {
            InitializeComponent();
            _vm = new LoginViewModel();
            _dialogService = new DialogService();
            _vm.Ui += OnUiSignal;

            var options = SecureSettings.Options;
            // The ID box is filled only when remembering is on; the auto sign-in box follows its
            // setting either way.
            if (options.IsRememberId)
            {
                txtUserId.Text = options.UserId;
                chkRememberId.IsChecked = true;
            }
            chkAutoLogin.IsChecked = options.IsAutoLogin;

            Loaded += LoginView_Loaded;
            Unloaded += LoginView_Unloaded;
        }

        private async void LoginView_Loaded(object sender, RoutedEventArgs e)
        {
            var options = SecureSettings.Options;
            // 로그아웃하면 토큰이 지워지므로 자동 로그인은 저장된 토큰이 있을 때만 합니다.
            if (options.IsAutoLogin && !string.IsNullOrEmpty(options.AutoLoginId) && !string.IsNullOrEmpty(options.RefreshToken))
                await _vm.AutoLogin();
        }

        private void LoginView_Unloaded(object sender, RoutedEventArgs e)
        {
            // With these detached, a page unloaded and shown again does not run the auto sign-in
            // check again.
            Loaded -= LoginView_Loaded;
            Unloaded -= LoginView_Unloaded;
            _vm.Dispose();
        }

        private async void Login_Click(object sender, RoutedEventArgs e)
        {
            // A check box reports null when indeterminate; == true treats that as false.
            await _vm.Login(txtUserId.Text, txtPassword.Password,
                chkRememberId.IsChecked == true, chkAutoLogin.IsChecked == true);
        }

        private async void OnUiSignal(object? sender, UiSignal<LoginEvents, object> signal)
        {
            switch (signal.Event)
            {
                case LoginEvents.IdEmpty:
                    _dialogService.ShowAlert(AppConstants.PopupMessages.IdEmpty);
                    break;
                case LoginEvents.PasswordEmpty:
                    _dialogService.ShowAlert(AppConstants.PopupMessages.PasswordEmpty);
                    break;
                case LoginEvents.Unauthorized:
                    _dialogService.ShowAlert(AppConstants.PopupMessages.LoginFailed);
                    break;
                case LoginEvents.Exception:
                    _dialogService.ShowAlert(AppConstants.PopupMessages.RequestFailed);
                    break;
                case LoginEvents.LoginSucced:
                    // Success moves on only when the main window is a MainWindow; otherwise
                    // nothing visible happens.
                    if (Application.Current.MainWindow is MainWindow window)
                        await window.NavigateToPage(PageFactory.CreateServiceEntry());
                    break;
            }
        }
    }
}
