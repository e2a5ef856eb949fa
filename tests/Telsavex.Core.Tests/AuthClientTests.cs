/*
 * Checks that AuthClient writes tokens to SecureSettings only after a successful login. It also
 * checks that Refresh replaces the refresh token and refuses a token that is stale, belongs to
 * another user, or has been cleared.
 */
using Telsavex.Core.API;
using Telsavex.Core.Security;

namespace Telsavex.Core.Tests;

[Collection("stub server")]
public class AuthClientTests
{
    [Fact]
    public async Task Login_saves_tokens_only_for_the_right_password()
    {
        // Starting from empty tokens lets the failed login's checks prove that nothing was
        // written.
        StubServerFixture.SignOut();
        using var auth = new AuthClient();

        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => auth.Login("user1", "wrong"));
        Assert.Equal(string.Empty, SecureSettings.Options.AccessToken);
        Assert.Equal(string.Empty, SecureSettings.Options.RefreshToken);

        await auth.Login("user1", "pass1234");
        Assert.NotEmpty(SecureSettings.Options.AccessToken);
        Assert.NotEmpty(SecureSettings.Options.RefreshToken);
        // MemberType comes from the server: user1 is premium, and user2 below is basic.
        Assert.Equal("premium", SecureSettings.Options.MemberType);
    }

    [Fact]
    public async Task Refresh_rotates_the_token_and_refuses_old_or_cleared_ones()
    {
        using var auth = new AuthClient();
        await auth.Login("user2", "pass5678");
        // This token is kept so it can be tried again after the rotation.
        var old = SecureSettings.Options.RefreshToken;

        await auth.Refresh("user2");
        Assert.NotEqual(old, SecureSettings.Options.RefreshToken);
        Assert.Equal("basic", SecureSettings.Options.MemberType);

        // Another user's token is refused too.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => auth.Refresh("user1"));

        // Putting the pre-refresh token back must fail, because a rotated token is no longer
        // accepted.
        SecureSettings.Update(s => s.RefreshToken = old);
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => auth.Refresh("user2"));

        StubServerFixture.SignOut();
        // With the tokens cleared, Refresh is refused in the same way.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => auth.Refresh("user2"));
    }
}
