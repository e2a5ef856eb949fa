/*
 * Main application window that hosts one page at a time in ContentArea, starting with the login
 * view, and gives other views page transitions and a dim overlay. The MainViewModel is created on
 * Loaded and receives Alt-key hotkeys from an input hook installed once the window handle exists.
 * On Unloaded the hook, the current page's view model, the main view model and the event handlers
 * are released. Closing only hides the window unless the app's exit flag is set.
 */
using CommunityToolkit.Mvvm.Input;
using Soltatra.App.Constants;
using Soltatra.App.Navigation;
using Soltatra.App.Services;
using Soltatra.App.Services.Interface;
using Soltatra.App.ViewModels;
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telsavex.Core.Animations;

namespace Soltatra.App.Views
{
    public partial class MainWindow : Window
    {
        private MainViewModel? _viewModel;
        /// <summary>
        /// Count of outstanding requests to show the dim layer; it never goes below zero.
        /// </summary>
        private int _dimCount;

        public MainWindow()
        {
            InitializeComponent();
            ContentArea.Content = new LoginView();
            Loaded += MainWindow_Loaded;
            Unloaded += MainWindow_Unloaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = new MainViewModel(new DialogService());
            DataContext = _viewModel;
        }
        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            InputManager.Current.PreProcessInput -= OnPreProcessInput;

            // Disposes the current page's DataContext when it is IDisposable, before the page is
            // detached.
            if (ContentArea.Content is FrameworkElement fe)
            {
                if (fe.DataContext is IDisposable d)
                    d.Dispose();
            }

            ContentArea.Content = null;
            _viewModel?.Dispose();
            _viewModel = null;

            Loaded -= MainWindow_Loaded;
            Unloaded -= MainWindow_Unloaded;

            DataContext = null;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // InputManager.Current is shared by the whole UI thread, which is why
            // OnPreProcessInput checks IsActive before acting; the hook is removed again in
            // MainWindow_Unloaded.
            InputManager.Current.PreProcessInput += OnPreProcessInput;
        }

        private void OnPreProcessInput(object sender, PreProcessInputEventArgs e)
        {
            // Only key-down previews with Alt held, while this window is active and bound to a
            // MainViewModel, reach the hotkey handler.
            if (e.StagingItem.Input is not KeyEventArgs key)
                return;

            if (key.RoutedEvent != Keyboard.PreviewKeyDownEvent)
                return;

            if ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt)
                return;

            if (!IsActive)
                return;

            // 바인딩된 DataContext(MainViewModel)을 가져옵니다.
            if (DataContext is not MainViewModel viewModel)
                return;

            // Alt 상태일 때 -> SystemKey 검사
            var targetKey = key.Key == Key.System ? key.SystemKey : key.Key;

            // The key is marked handled only when the view model consumed it; unrecognised Alt
            // combinations keep routing normally.
            if (viewModel.TryHandleHotKey(targetKey))
            {
                key.Handled = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }
        /// <summary>
        /// 페이지 전환
        /// </summary>
        public async Task NavigateToPage(UserControl page, bool isBackward = false)
        {
            // Core 패키지 슬라이딩 전환 사용
            DrawerHost.CloseDrawerCommand.Execute(null, DrawerHost);
            // The 150 ms pause gives the drawer time to start closing before the slide begins.
            await Task.Delay(150);
            // isBackward picks the slide direction; back buttons pass true.
            await PageTransitionHelper.SlideTransitionAsync(ContentArea, page, isBackward);
        }

        public void ShowDim(bool show)
        {
            if (show)
            {
                // 팝업이 2개 떠 있는 상태에서 1개만 닫혀도 Dim이 꺼지지 않도록 참조 카운트로 관리합니다.
                _dimCount++;
            }
            else
            {
                // Example: two popups show (count 2); closing one leaves 1 and the layer visible;
                // an extra hide at 0 stays 0.
                _dimCount = Math.Max(0, _dimCount - 1);
            }

            DimLayer.Visibility = _dimCount > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void FocusOut(object sender, MouseButtonEventArgs e)
        {
            // 해당 Scope의 하위 컨트롤들에 대한 포커스를 제거
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), null);
            Keyboard.ClearFocus(); // 키보드 포커스 제거
        }

        /// <summary>
        /// MainWindow가 종료될 때 "Hide" 때문에 App이 닫히지 않도록 처리합니다.
        /// </summary>
        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            var app = (App)App.Current;
            // When _isExit is false the close is cancelled and the window hidden, so the process
            // keeps running; when true the close proceeds.
            if (!app._isExit)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
