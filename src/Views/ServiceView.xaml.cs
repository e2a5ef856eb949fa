/*
 * Subscription list page that loads the first services when shown, pages in more once the list is
 * scrolled to the bottom, and opens a detail page for a clicked subscription. The last detail view
 * is cached with its subId, so clicking the same subscription again reuses that instance, while
 * clicking another replaces it. Unloading drops the cache, disposes the view model and detaches
 * handlers.
 */
using Soltatra.App.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soltatra.App.Views
{
    public partial class ServiceView : UserControl
    {
        private readonly ServiceViewModel _serviceViewModel;
        /// <summary>
        /// Cached detail page, reused while the same subscription is clicked again.
        /// </summary>
        private ServiceDetailView? _serviceDetailView;
        /// <summary>
        /// SubId of the cached detail view, compared on each click to decide whether the cache can
        /// be reused.
        /// </summary>
        private string? _serviceDetailSubId;

        public ServiceView()
        {
            InitializeComponent();
            _serviceViewModel = new ServiceViewModel();
            DataContext = _serviceViewModel;

            Loaded += ServiceView_Loaded;
            Unloaded += ServiceView_Unloaded;
        }

        private async void ServiceView_Loaded(object sender, RoutedEventArgs e)
        {
            await _serviceViewModel.LoadServices(1, 20);
        }

        private void ServiceView_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= ServiceView_Loaded;
            Unloaded -= ServiceView_Unloaded;
            // With the cache null, the check in OnServiceClick builds a fresh detail view on the
            // next click whatever the stored subId is.
            _serviceDetailView = null;
            _serviceViewModel.Dispose();
            DataContext = null;
        }


        private async void OnServiceClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window
                && sender is FrameworkElement fe
                && fe.DataContext is Telsavex.Core.Services.ServiceItemModel item)
            {
                // Items whose IsUsed is false open nothing and return before the click is marked
                // handled.
                if (item.IsUsed == false)
                {
                    return;
                }

                // A different subscription gets its own detail view.
                if (_serviceDetailView == null || _serviceDetailSubId != item.SubId)
                {
                    _serviceDetailView = new ServiceDetailView(item.SubId);
                    _serviceDetailSubId = item.SubId;
                }

                await window.NavigateToPage(_serviceDetailView);
            }

            e.Handled = true;
        }

        /// <summary>
        /// 스크롤바가 하단에 도달했을 때 다음 페이지 호출 진행
        /// </summary>
        private async void ScrollService_Change(object sender, ScrollChangedEventArgs e)
        {
            if (e.ExtentHeightChange != 0 || e.ViewportHeightChange != 0)
                return;  // 레이아웃 재계산 중일 때는 무시

            if (sender is not ScrollViewer scrollviewer)
                return;

            // Zero scrollable height means everything fits; it would also make the ratio below NaN
            // or infinite.
            if (scrollviewer.ScrollableHeight == 0)
                return;

            var ratio = scrollviewer.VerticalOffset / scrollviewer.ScrollableHeight;
            // Example: offset 300 of scrollable 300 gives ratio 1 and loads more, unless a load is
            // still running.
            if (ratio >= 1 && !_serviceViewModel.IsMoreLoading)
            {
                await _serviceViewModel.LoadServicesMore();
            }
        }
    }
}
