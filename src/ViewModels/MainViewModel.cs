/*
 * Backs the main window: it relays AppState.IsLogin as its own bindable IsLogin and turns the keys
 * 1 to 3 into page changes. It shows the sign-in alert instead when a page needs a signed-in user.
 * The constructor subscribes to the static App.State, so only Dispose lets the view model go.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Soltatra.App.Constants;
using Soltatra.App.Navigation;
using Soltatra.App.Services.Interface;
using Soltatra.App.Views;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soltatra.App.ViewModels
{
    public class MainViewModel : ObservableObject, IDisposable
    {
        private readonly IDialogService _dialogService;

        public bool IsLogin => App.State.IsLogin;

        public MainViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            App.State.PropertyChanged += State_PropertyChanged;
        }

        private void State_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AppState.IsLogin))
                OnPropertyChanged(nameof(IsLogin));
        }

        /// <summary>
        /// Alt+1 services, Alt+2 notices, Alt+3 settings; the first two need a signed-in user.
        /// </summary>
        public bool TryHandleHotKey(Key key)
        {
            // Returns false only for other keys so the caller can pass them on; true means the key
            // was used, even when only the alert showed.
            if (key is not (Key.D1 or Key.D2 or Key.D3))
                return false;

            if (key != Key.D3 && !IsLogin)
            {
                _dialogService.ShowAlert(AppConstants.PopupMessages.LoginRequired);
                return true;
            }

            UserControl page = key switch
            {
                Key.D1 => PageFactory.CreateServiceEntry(),
                Key.D2 => new NoticeView(),
                _ => new SettingView()
            };
            // The navigation task is not awaited; the key handler returns before the slide ends.
            if (Application.Current.MainWindow is MainWindow window)
                _ = window.NavigateToPage(page);
            return true;
        }

        public void Dispose()
        {
            App.State.PropertyChanged -= State_PropertyChanged;
        }
    }
}
