/*
 * Notice list page that creates its own NoticeViewModel, loads the first notices when shown, and
 * loads further pages once the list is scrolled to the bottom. Clicking a notice opens its web
 * page in the default browser, and the back button slides back to the service entry page. On
 * Unloaded both handlers are detached and the view model is disposed and unbound.
 */
using Telsavex.Core.Security;
using Soltatra.App.Navigation;
using Soltatra.App.ViewModels;
using Soltatra.App.Views.MessageBox;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soltatra.App.Views
{
    public partial class NoticeView : UserControl
    {
        private readonly NoticeViewModel _noticeViewModel;

        public NoticeView()
        {
            InitializeComponent();
            _noticeViewModel = new NoticeViewModel();
            this.DataContext = _noticeViewModel;
            Loaded += NoticeView_Loaded;
            Unloaded += NoticeView_Unloaded;
        }

        private async void NoticeView_Loaded(object sender, RoutedEventArgs e)
        {
            await _noticeViewModel.LoadNotices(1, 20);
        }

        private void NoticeView_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= NoticeView_Loaded;
            Unloaded -= NoticeView_Unloaded;
            _noticeViewModel.Dispose();
            this.DataContext = null;
        }

        private void OnNoticeClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window
                && sender is FrameworkElement fe
                && fe.DataContext is Telsavex.Core.Services.NoticeItemModel item
                && !string.IsNullOrEmpty(SecureSettings.Options.HomeURL))
            {
                // Opens the notice in the default browser, built from the HomeURL setting and the
                // item's No; nothing opens while HomeURL is empty.
                Process.Start(new ProcessStartInfo($"{SecureSettings.Options.HomeURL}/support/notice/{item.No}") { UseShellExecute = true });
            }

            // The click is marked handled whether or not a notice page was opened.
            e.Handled = true;
        }


        private async void BackButton_Click(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow window)
            {
                // true selects the backward slide direction.
                await window.NavigateToPage(PageFactory.CreateServiceEntry(), true);
            }
        }

        /// <summary>
        /// 스크롤바가 하단에 도달했을 때 다음 페이지 호출 진행
        /// </summary>
        private async void ScrollNotice_Change(object sender, ScrollChangedEventArgs e)
        {
            if (e.ExtentHeightChange != 0 || e.ViewportHeightChange != 0)
                return;  // 레이아웃 재계산 중일 때는 무시

            if (sender is not ScrollViewer scrollviewer)
                return;

            // Zero scrollable height means the content fits; it would also make the ratio below
            // NaN or infinite.
            if (scrollviewer.ScrollableHeight == 0)
                return;

            // Example: offset 480 of scrollable 480 gives ratio 1 and loads more; offset 479 gives
            // about 0.998 and does nothing.
            var ratio = scrollviewer.VerticalOffset / scrollviewer.ScrollableHeight;
            // IsMoreLoading stops repeated scroll events from starting a second load while one is
            // running.
            if (ratio >= 1 && !_noticeViewModel.IsMoreLoading)
            {
                await _noticeViewModel.LoadNoticesMore();
            }
        }
    }
}
