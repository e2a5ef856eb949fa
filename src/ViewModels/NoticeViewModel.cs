/*
 * The notice list: PagedListViewModel does the paging and loading flags, and Fetch supplies the
 * notices call. Notices, LoadNotices and LoadNoticesMore are the base members under list-specific
 * names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Telsavex.Core.Services;

namespace Soltatra.App.ViewModels
{
    public class NoticeViewModel : PagedListViewModel<NoticeItemModel>
    {
        public ObservableCollection<NoticeItemModel> Notices => Items;

        public Task LoadNotices(int page, int size) => Load(page, size);

        public Task LoadNoticesMore() => LoadMore();

        protected override Task<List<NoticeItemModel>> Fetch(int page, int size) => _apiClient.GetNotices(page, size);
    }
}
