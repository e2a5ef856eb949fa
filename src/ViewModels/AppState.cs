/*
 * Holds the app-wide sign-in state and raises change notifications through SetProperty, so bound
 * views and listeners such as the tray menu see each update.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Soltatra.App.ViewModels
{
    public class AppState : ObservableObject
    {
        private bool _isLogin;
        private string _currentUserId;
        public bool IsLogin
        {
            get => _isLogin;
            set => SetProperty(ref _isLogin, value);
        }

        public string CurrentUserId
        {
            get => _currentUserId;
            set => SetProperty(ref _currentUserId, value);
        }

        /// <summary>
        /// Clearing these values raises change notifications, so listeners see the sign-out.
        /// </summary>
        public void Dispose()
        {
            IsLogin = false;
            CurrentUserId = string.Empty;
        }
    }
}
