/*
 * Checks ApiClient against the server the shared fixture starts: the service list holds only the
 * signed-in user's services and is paged, and notices come newest first across pages. Both classes
 * sit in the "stub server" collection, so xUnit runs them one at a time and they share the tokens
 * saved in SecureSettings.
 */
using Telsavex.Core.API;
using Telsavex.Core.Security;

namespace Telsavex.Core.Tests;

[Collection("stub server")]
public class ApiClientTests
{
    [Fact]
    public async Task Services_are_the_signed_in_users_own_and_paged()
    {
        // The ApiClient below relies on the tokens Login saved, so this AuthClient can be disposed
        // at once.
        using (var auth = new AuthClient())
            await auth.Login("user1", "pass1234");
        using var api = new ApiClient();

        // With page size 2, page 1 holds two of user1's three services and page 2 the remaining
        // one.
        var first = await api.GetServices(1, 2);
        var second = await api.GetServices(2, 2);
        Assert.Equal(["S1001", "S1002"], first.Select(s => s.SubId));
        Assert.Equal(["S1003"], second.Select(s => s.SubId));

        var unused = await api.GetService("S1003");
        Assert.False(unused.IsUsed);
        Assert.Equal("localhost:5080", unused.Server);
        // Another user's service is not found.
        await Assert.ThrowsAsync<HttpRequestException>(() => api.GetService("S2001"));

        // Once the tokens are cleared, a new client is refused with UnauthorizedAccessException,
        // not an HTTP error.
        StubServerFixture.SignOut();
        using var signedOut = new ApiClient();
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => signedOut.GetServices(1, 20));
    }

    [Fact]
    public async Task Notices_come_newest_first_in_pages()
    {
        using var api = new ApiClient();

        var first = await api.GetNotices(1, 20);
        var second = await api.GetNotices(2, 20);

        // There are 22 notices in pages of 20, so page 1 is full and page 2 holds the last 2.
        Assert.Equal(20, first.Count);
        Assert.Equal(2, second.Count);
        var all = first.Concat(second).ToList();
        // Sorting the joined pages by CreatedAt descending must leave them unchanged, so the order
        // holds across the page boundary as well.
        Assert.Equal(all.OrderByDescending(n => n.CreatedAt).Select(n => n.No), all.Select(n => n.No));
        Assert.Equal(22, all.Select(n => n.No).Distinct().Count());

        // The page that NoticeView opens in the browser.
        using var http = new HttpClient();
        // first[0] is the newest notice, and its page under HomeURL must show its title.
        var page = await http.GetStringAsync($"{SecureSettings.Options.HomeURL}/support/notice/{first[0].No}");
        Assert.Contains(first[0].Title, page);
    }
}
