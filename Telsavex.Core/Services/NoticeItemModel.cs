/*
 * One row of the notice list as the API returns it; CreatedAt stays the server's text and is not
 * parsed.
 */
namespace Telsavex.Core.Services
{
    public class NoticeItemModel
    {
        public int No { get; set; }
        public string Title { get; set; } = string.Empty;
        public string CreatedAt { get; set; } = string.Empty;
    }
}
