/*
 * Backs the page of one service. LoadService fetches it by subId, and IsConnected follows the
 * shared VpnConnection, true only while this subId is the connected one. SubscribeEvents and
 * UnSubscribeEvents attach and detach this instance from StateChanged. Connect and Disconnect show
 * a modeless progress box around the VpnConnection call, and Back opens a new service list.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Soltatra.App.Constants;
using Soltatra.App.Navigation;
using Soltatra.App.Services.Interface;
using Soltatra.App.Views;

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Telsavex.Core.API;
using Telsavex.Core.Services;
using Telsavex.Core.Utils;

namespace Soltatra.App.ViewModels
{
    public class ServiceDetailViewModel : ObservableObject, IDisposable
    {
        private readonly string _subId;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// One client per page, holding the token current when the page was created; Dispose
        /// releases it.
        /// </summary>
        private readonly ApiClient _apiClient = new ApiClient();

        public ICommand ConnectCommand { get; }
        public ICommand DisconnectCommand { get; }
        public ICommand BackCommand { get; }

        private ServiceItemModel? _service;
        public ServiceItemModel? Service
        {
            get => _service;
            set => SetProperty(ref _service, value);
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// True while this service, not another, is the connected one.
        /// </summary>
        private bool _isConnected;
        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }

        public ServiceDetailViewModel(string subId, IDialogService dialogService)
        {
            _subId = subId;
            _dialogService = dialogService;
            ConnectCommand = new RelayCommand(async _ => await Connect());
            DisconnectCommand = new RelayCommand(async _ => await Disconnect());
            BackCommand = new RelayCommand(async _ => await Back());
        }

        public async Task LoadService()
        {
            IsLoading = true;
            try
            {
                Service = await _apiClient.GetService(_subId);
                // Called directly, because no StateChanged comes when the page opens on a
                // connection that already exists.
                OnStateChanged(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"서비스 요청 실패: {ex}");
                _dialogService.ShowAlert(AppConstants.PopupMessages.RequestFailed);
            }
            finally
            {
                IsLoading = false;
            }
        }

        public void SubscribeEvents() => VpnConnection.Instance.StateChanged += OnStateChanged;

        public void UnSubscribeEvents() => VpnConnection.Instance.StateChanged -= OnStateChanged;

        private void OnStateChanged(object? sender, EventArgs e)
        {
            // For example, with service B connected, the page for A shows false even though the
            // connection's IsConnected is true.
            IsConnected = VpnConnection.Instance.IsConnected && VpnConnection.Instance.ConnectedSubId == _subId;
        }

        private async Task Connect()
        {
            if (Service == null)
                return;

            // ShowConnecting returns at once, so the box stays open across the await below.
            var box = _dialogService.ShowConnecting();
            // 취소 버튼은 연결 시도를 끊으므로 실패 알림을 띄우지 않습니다.
            var cancelled = false;
            // Set while the dial is still running, so a false result after a cancel click skips
            // the alert.
            box.btnCancel.Click += (_, _) => cancelled = true;
            // ConnectAsync first drops any current connection, even one to another service, and
            // reports failure as false instead of throwing.
            var connected = await VpnConnection.Instance.ConnectAsync(Service);
            box.Close_Box();

            if (!connected && !cancelled)
                _dialogService.ShowAlert(AppConstants.PopupMessages.ConnectFailed);
        }

        private async Task Disconnect()
        {
            // The confirm box also shows the signed-in user's ID.
            if (!_dialogService.ShowConfirm(App.State.CurrentUserId, AppConstants.PopupMessages.DisconnectConfirm))
                return;

            var box = _dialogService.ShowDisconnecting();
            // The result is not used; with nothing connected the box just opens and closes.
            await VpnConnection.Instance.DisconnectAsync();
            box.Close_Box();
        }

        private async Task Back()
        {
            // Builds a new list page instead of returning to an earlier one.
            if (Application.Current.MainWindow is MainWindow window)
                await window.NavigateToPage(PageFactory.CreateServiceEntry(), true);
        }

        public void Dispose()
        {
            _apiClient.Dispose();
        }
    }
}
