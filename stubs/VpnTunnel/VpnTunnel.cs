// Stand-in for the operating system's VPN dial, which cannot run here: the "tunnel" is a TCP
// connection to the service's server (host:port), kept open until it is closed.
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Telsavex.Core.Services
{
    internal sealed class VpnTunnel : IDisposable
    {
        private readonly TcpClient _client = new TcpClient();

        public async Task OpenAsync(string server, CancellationToken token)
        {
            var colon = server.LastIndexOf(':');
            await _client.ConnectAsync(server[..colon], int.Parse(server[(colon + 1)..]), token);
        }

        public void Dispose() => _client.Dispose();
    }
}
