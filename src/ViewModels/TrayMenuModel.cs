/*
 * Backs the tray icon's menu, which shows the main window, moves it to the settings or login page,
 * signs out and exits. IsLogin and LoginStateText mirror App.State through a PropertyChanged
 * subscription made in the constructor. Each command first hides the tray menu on the UI
 * dispatcher and then works with the main window. Signing out clears the stored tokens and
 * auto-login, resets App.State, disconnects the VPN connection if one exists, and returns the
 * window to the login page.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Telsavex.Core.Security;
using Telsavex.Core.Services;
using Telsavex.Core.Utils;

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using WindowState = System.Windows.WindowState;

namespace Soltatra.App.ViewModels
{
    public class TrayMenuModel : ObservableObject
    {
        /// <summary>
        /// Holds 0 or 1 and is set through Interlocked.Exchange, so only the first OnExit call goes
        /// on to shut down.
        /// </summary>
        private int _isExiting = 0;
        public ICommand ShowMainWindowCommand { get; }
        public ICommand MoveSettingWindowCommand { get; }
        public ICommand MoveLoginOrLogoutCommand { get; }
        public ICommand OnExitCommand { get; }
        private string _loginStateText;
        public string LoginStateText
        {
            get => _loginStateText;
            set => SetProperty(ref _loginStateText, value);
        }
        private bool _isLogin;
        public bool IsLogin
        {
            get => _isLogin;
            set => SetProperty(ref _isLogin, value);
        }
        public TrayMenuModel()
        {
            ShowMainWindowCommand = new RelayCommand(_ => ShowMainWindow());
            MoveSettingWindowCommand = new RelayCommand(async _ => await MoveSettingWindow());
            MoveLoginOrLogoutCommand = new RelayCommand(async _ => await MoveLoginOrLogout());
            OnExitCommand = new RelayCommand(async _ => await OnExit());

            UpdateLoginText();
            // Only IsLogin changes refresh the menu; a change to CurrentUserId alone is ignored.
            App.State.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(AppState.IsLogin))
                {
                    UpdateLoginText();
                }
            };
        }

        private void UpdateLoginText()
        {
            IsLogin = App.State.IsLogin;
            LoginStateText = App.State.IsLogin ? "로그아웃" : "로그인";
        }

        private void ShowMainWindow()
        {
            var app = (App)Application.Current;

            // 트레이 메뉴 숨김
            Application.Current.Dispatcher.Invoke(() =>
            {
                app.TrayMenu.Hide();
            });

            // 메인 창 복구
            var window = Application.Current.MainWindow;
            if (window == null) return;

            // The window is restored from minimized first, because Show alone does not un-minimize
            // it.
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;

            window.Show();
            window.Activate();
            // Turning Topmost on and then off brings the window to the front without leaving it
            // pinned above other windows.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }

        private async Task MoveSettingWindow()
        {
            var app = (App)Application.Current;
            Application.Current.Dispatcher.Invoke(() =>
            {
                app.TrayMenu.Hide();
            });

            // Navigation and showing happen only when the main window is a MainWindow; otherwise
            // the command stops after hiding the menu.
            if (Application.Current.MainWindow is Views.MainWindow window)
            {
                await window.NavigateToPage(new Views.SettingView(), false);
                ShowMainWindow();
            }
        }
        private async Task MoveLoginOrLogout()
        {
            var app = (App)Application.Current;

            Application.Current.Dispatcher.Invoke(() =>
            {
                app.TrayMenu.Hide();
            });

            // The same command signs out or opens the login page depending on the current state,
            // matching LoginStateText.
            if (App.State.IsLogin)
            {
                try
                {
                    var window = Application.Current.MainWindow as Views.MainWindow;
                    // If the main window is not a MainWindow, the whole sign-out is skipped and
                    // the stored tokens remain.
                    if (window != null)
                    {
                        SecureSettings.Update(s =>
                        {
                            s.AccessToken = string.Empty;
                            s.RefreshToken = string.Empty;
                            s.IsAutoLogin = false;
                            s.AutoLoginId = string.Empty;
                            s.MemberType = string.Empty;
                        });

                        // Resetting App.State raises an IsLogin change, which refreshes this
                        // menu's label through the constructor's handler.
                        App.State.Dispose();

                        if (VpnConnection.Instance != null)
                            await VpnConnection.Instance.DisconnectAsync();

                        // Unlike the sign-in branch, this branch navigates the window in place
                        // without showing it.
                        await Application.Current.Dispatcher.InvokeAsync(async () =>
                        {
                            await window.NavigateToPage(new Views.LoginView(), false);
                        });
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Instance.Log("Logout Error " + ex.Message);
                }
            }
            else
            {
                if (Application.Current.MainWindow is Views.MainWindow window)
                {
                    await window.NavigateToPage(new Views.LoginView(), false);
                    ShowMainWindow();
                }
            }
        }

        private async Task OnExit()
        {
            var app = (App)Application.Current;
            Application.Current.Dispatcher.Invoke(() =>
            {
                app.TrayMenu.Hide();
            });

            // Because this check comes after the menu is hidden, a repeated exit click still hides
            // the menu but does not disconnect or shut down a second time.
            if (Interlocked.Exchange(ref _isExiting, 1) == 1) return;

            await VpnConnection.Instance?.DisconnectAsync();
            app._isExit = true;
            app.TrayIcon.Visible = false;
            app.Shutdown();
        }
    }
}
