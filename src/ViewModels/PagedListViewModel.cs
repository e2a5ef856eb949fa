/*
 * Keeps one list bound to a view. Load replaces Items with a given page and LoadMore appends the
 * next one, both through FetchPage, which calls the subclass's Fetch. _page and _hasMore record
 * where the list stopped, and failures are logged and alerted, leaving Items as they were.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Soltatra.App.Constants;
using Soltatra.App.Services;
using Soltatra.App.Services.Interface;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

using Telsavex.Core.API;
using Telsavex.Core.Utils;

namespace Soltatra.App.ViewModels
{
    /// <summary>
    /// What the service and notice lists share: the first page, the next page on demand until a
    /// page comes back short, a refresh, and failures logged and alerted.
    /// </summary>
    public abstract class PagedListViewModel<T> : ObservableObject, IDisposable
    {
        /// <summary>
        /// Subclasses call it in Fetch; Dispose releases it.
        /// </summary>
        protected readonly ApiClient _apiClient = new ApiClient();
        private readonly IDialogService _dialogService = new DialogService();
        private int _page;
        /// <summary>
        /// Replaced by each Load; RefreshCommand reloads page 1 with the last size used.
        /// </summary>
        private int _size = 20;
        private bool _hasMore;

        public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();
        public ICommand RefreshCommand { get; }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        private bool _isMoreLoading;
        public bool IsMoreLoading
        {
            get => _isMoreLoading;
            set => SetProperty(ref _isMoreLoading, value);
        }

        protected PagedListViewModel()
        {
            RefreshCommand = new RelayCommand(async _ => await Load(1, _size));
        }

        protected abstract Task<List<T>> Fetch(int page, int size);

        /// <summary>
        /// Replaces the list with the given page.
        /// </summary>
        protected async Task Load(int page, int size)
        {
            _size = size;
            IsLoading = true;
            await FetchPage(page, true);
            // Safe to reset without finally, because FetchPage catches every exception.
            IsLoading = false;
        }

        protected async Task LoadMore()
        {
            // No append before a Load has returned a full page, and no second append while one is
            // running.
            if (!_hasMore || IsMoreLoading)
                return;

            IsMoreLoading = true;
            await FetchPage(_page + 1, false);
            IsMoreLoading = false;
        }

        private async Task FetchPage(int page, bool replace)
        {
            try
            {
                // Items are cleared only after the fetch succeeds, so a failed refresh keeps the
                // old list.
                var items = await Fetch(page, _size);
                if (replace)
                    Items.Clear();
                foreach (var item in items)
                    Items.Add(item);
                // With _size 20, 45 items arrive as 20, 20 and 5, and the third page sets _hasMore
                // false. With exactly 40, the second page still sets it true; the third call
                // returns none, and paging stops only then.
                _page = page;
                // 페이지가 덜 찼으면 다음 페이지는 없습니다.
                _hasMore = items.Count == _size;
            }
            catch (Exception ex)
            {
                // The whole exception, with stack trace, goes to the log; the user only sees the
                // generic message.
                LogManager.Instance.Log($"목록 요청 실패: {ex}");
                _dialogService.ShowAlert(AppConstants.PopupMessages.RequestFailed);
            }
        }

        public void Dispose()
        {
            _apiClient.Dispose();
        }
    }
}
