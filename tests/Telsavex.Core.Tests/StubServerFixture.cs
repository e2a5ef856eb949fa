using System.Runtime.CompilerServices;

using Microsoft.AspNetCore.Builder;

using Telsavex.Core.Security;

namespace Telsavex.Core.Tests;

/// <summary>
/// Starts the stub server on a loopback port of its own and points the settings at it; the
/// settings file goes to a temporary folder, not the user's.
/// </summary>
public sealed class StubServerFixture : IAsyncLifetime
{
    private WebApplication _app = null!;

    [ModuleInitializer]
    internal static void UseTemporarySettingsFolder() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("soltatra").FullName);

    public async Task InitializeAsync()
    {
        _app = StubServer.Build(["--urls", "http://127.0.0.1:0"]);
        await _app.StartAsync();
        var url = _app.Urls.First();
        SecureSettings.Update(s =>
        {
            s.ApiURL = url + "/api";
            s.HomeURL = url;
        });
    }

    public async Task DisposeAsync() => await _app.DisposeAsync();

    /// <summary>
    /// Clears the saved tokens the way sign-out does.
    /// </summary>
    public static void SignOut() => SecureSettings.Update(s =>
    {
        s.AccessToken = string.Empty;
        s.RefreshToken = string.Empty;
        s.MemberType = string.Empty;
    });
}

[CollectionDefinition("stub server")]
public class StubServerCollection : ICollectionFixture<StubServerFixture>;
