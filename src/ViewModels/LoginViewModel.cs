/*
 * Checks the entered credentials, calls the auth client, saves the remember and auto-login
 * choices, updates the shared App.State, and reports each outcome to the view through the Ui
 * event. Each outcome is a LoginEvents value with a null payload. Login and AutoLogin signal
 * success and failure in the same way. Dispose detaches subscribers and releases the auth client.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Telsavex.Core.API;
using Telsavex.Core.UiActions;
using Telsavex.Core.Utils;

using System;
using System.Security;
using System.Threading.Tasks;

using Telsavex.Core.Security;

namespace Soltatra.App.ViewModels
{
    public class LoginViewModel :ObservableObject
    {
        private readonly AuthClient _authClient;
        public LoginViewModel()
        {
            _authClient = new AuthClient();
        }
        /// <summary>
        /// Subscribers receive exactly one signal per Login or AutoLogin call, and every signal
        /// carries null as its payload.
        /// </summary>
        public event EventHandler<UiSignal<LoginEvents, object>> Ui;

        private bool _disposed;
        public async Task Login(string userId,string password, bool isRememberId,bool isAutoLogin)
        {
            // The checks run in order, so when both fields are blank only IdEmpty is signalled and
            // no request is made.
            if (string.IsNullOrWhiteSpace(userId))
            {
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.IdEmpty, null));
                return;
            }

            if (string.IsNullOrWhiteSpace(password))
            {
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.PasswordEmpty, null));
                return;
            }

            try
            {
                await _authClient.Login(userId,password);
                // Settings are written only after the auth call returns without throwing. For
                // example, with remember off and auto-login on, UserId is saved empty but
                // AutoLoginId holds the user.
                SecureSettings.Update(s =>
                {
                    s.UserId = isRememberId ? userId : string.Empty;
                    s.IsRememberId = isRememberId;

                    s.IsAutoLogin = isAutoLogin;
                    s.AutoLoginId = isAutoLogin ? userId : string.Empty;
                });
                // Set before signalling success, so LoginSucced handlers already see the signed-in
                // user. The App.State notification also updates the tray menu label.
                App.State.IsLogin = true;
                App.State.CurrentUserId = userId;
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.LoginSucced, null));
            }
            catch (UnauthorizedAccessException ex)
            {
                // An UnauthorizedAccessException from the auth client maps to Unauthorized; any
                // other exception maps to Exception below.
                LogManager.Instance.Log($"로그인 실패: {ex.Message}");
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.Unauthorized, null));
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"요청 실패: {ex}");
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.Exception, null));
            }
        }

        /// <summary>
        /// Signs in as the saved AutoLoginId with its saved refresh token; a refusal leaves the
        /// user on the login form.
        /// </summary>
        public async Task AutoLogin()
        {
            // The id is read from stored settings and passed to Refresh unchecked, so unlike Login
            // no IdEmpty signal is raised.
            var userId = SecureSettings.Options.AutoLoginId;
            try
            {
                await _authClient.Refresh(userId);
                App.State.IsLogin = true;
                App.State.CurrentUserId = userId;
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.LoginSucced, null));
            }
            catch (UnauthorizedAccessException ex)
            {
                LogManager.Instance.Log($"자동 로그인 실패: {ex.Message}");
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.Unauthorized, null));
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"요청 실패: {ex}");
                Ui?.Invoke(this, new UiSignal<LoginEvents, object>(LoginEvents.Exception, null));
            }
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;

            // 이벤트 구독 해제
            Ui = null;
            _authClient.Dispose();
        }
    }
}
