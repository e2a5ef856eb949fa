/*
 * The service list: PagedListViewModel does the paging and loading flags, and Fetch supplies the
 * services call. Services, LoadServices and LoadServicesMore are the base members under
 * list-specific names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Telsavex.Core.Services;

namespace Soltatra.App.ViewModels
{
    public class ServiceViewModel : PagedListViewModel<ServiceItemModel>
    {
        public ObservableCollection<ServiceItemModel> Services => Items;

        public Task LoadServices(int page, int size) => Load(page, size);

        public Task LoadServicesMore() => LoadMore();

        protected override Task<List<ServiceItemModel>> Fetch(int page, int size) => _apiClient.GetServices(page, size);
    }
}
