/*
 * Settings page that binds a SettingViewModel and shows the running assembly's version; on
 * Unloaded it disposes the view model when it is disposable and clears the binding.
 */
using Soltatra.App.Services;
using Soltatra.App.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Soltatra.App.Views
{
    public partial class SettingView : UserControl
    {
        private readonly SettingViewModel _vm;

        public SettingView()
        {
            InitializeComponent();
            _vm = new SettingViewModel(new DialogService());

            DataContext = _vm;

            // Version.ToString() is used, so every defined version component appears after the
            // prefix.
            ApplicationVersion.Text = $"ver. {Assembly.GetExecutingAssembly().GetName().Version}";
            Unloaded += SettingView_Unloaded;
        }
        private void SettingView_Unloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= SettingView_Unloaded;
            (_vm as IDisposable)?.Dispose();
            DataContext = null;
        }
    }
}
