/*
 * Detail page for one subscription, identified by the subId given to the constructor and backed by
 * a ServiceDetailViewModel. On Loaded it subscribes the view model's events and loads the service;
 * on Unloaded it unsubscribes, disposes and drops the view model.
 */
using Soltatra.App.Services;
using Soltatra.App.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using Telsavex.Core.Utils;

namespace Soltatra.App.Views
{
    public partial class ServiceDetailView : UserControl
    {
        private ServiceDetailViewModel _vm = null!;

        public ServiceDetailView(string subId)
        {
            // Construction errors are logged instead of propagating to the caller.
            try
            {
                InitializeComponent();
                _vm = new ServiceDetailViewModel(subId, new DialogService());
                DataContext = _vm;

                Loaded += ServiceDetailView_Loaded;
                Unloaded += ServiceDetailView_Unloaded;
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"Exception:::: {ex.Message}");
            }
        }
        private async void ServiceDetailView_Loaded(object? sender, RoutedEventArgs e)
        {
            _vm.SubscribeEvents();
            await _vm.LoadService();
        }

        private void ServiceDetailView_Unloaded(object? sender, RoutedEventArgs e)
        {
            Unloaded -= ServiceDetailView_Unloaded;
            // Null-conditional calls tolerate a view model that was never created or has already
            // been released.
            _vm?.UnSubscribeEvents();
            _vm?.Dispose();
            DataContext = null;
            _vm = null!;
        }
    }
}
