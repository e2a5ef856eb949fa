/*
 * Drives the shared VpnConnection through a connect, two disconnects and a refused connect, and
 * counts StateChanged events.
 */
using System.Net;
using System.Net.Sockets;

using Telsavex.Core.Services;

namespace Telsavex.Core.Tests;

public class VpnConnectionTests
{
    [Fact]
    public async Task Connects_to_a_listening_server_and_disconnects_once()
    {
        // Port 0 lets the OS pick a free port, and the listener only has to accept the TCP
        // connect.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var vpn = VpnConnection.Instance;
        var changes = 0;
        vpn.StateChanged += (_, _) => changes++;

        Assert.True(await vpn.ConnectAsync(new ServiceItemModel { SubId = "S1", Server = $"127.0.0.1:{port}" }));
        Assert.True(vpn.IsConnected);
        Assert.Equal("S1", vpn.ConnectedSubId);
        Assert.Equal(1, changes);

        Assert.True(await vpn.DisconnectAsync());
        // Nothing is left to close, so the second call returns false and raises no event.
        Assert.False(await vpn.DisconnectAsync());
        Assert.False(vpn.IsConnected);
        Assert.Null(vpn.ConnectedSubId);
        Assert.Equal(2, changes);

        listener.Stop();
        // With the listener stopped, the connect is refused and ConnectAsync returns false instead
        // of throwing.
        Assert.False(await vpn.ConnectAsync(new ServiceItemModel { SubId = "S2", Server = $"localhost:{port}" }));
        Assert.False(vpn.IsConnected);
    }
}
