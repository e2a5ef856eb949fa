using System;
using System.Threading;
using System.Threading.Tasks;

using Telsavex.Core.Utils;

namespace Telsavex.Core.Services
{
    /// <summary>
    /// The one VPN connection of the app: at most one service is connected at a time.
    /// </summary>
    public class VpnConnection
    {
        public static VpnConnection Instance { get; } = new VpnConnection();

        private VpnTunnel? _tunnel;
        private CancellationTokenSource? _dial;

        public bool IsConnected => _tunnel != null;
        public string? ConnectedSubId { get; private set; }
        public event EventHandler? StateChanged;

        /// <summary>
        /// Drops a current connection, then dials the service's server; false when the dial fails
        /// or DisconnectAsync cancels it.
        /// </summary>
        public async Task<bool> ConnectAsync(ServiceItemModel service)
        {
            await DisconnectAsync();
            var dial = new CancellationTokenSource();
            _dial = dial;
            var tunnel = new VpnTunnel();
            try
            {
                await tunnel.OpenAsync(service.Server, dial.Token);
                dial.Token.ThrowIfCancellationRequested();
            }
            catch (Exception ex)
            {
                tunnel.Dispose();
                LogManager.Instance.Log($"VPN 연결 실패 {service.Server}: {ex.Message}");
                return false;
            }
            finally
            {
                Interlocked.CompareExchange(ref _dial, null, dial);
            }

            _tunnel = tunnel;
            ConnectedSubId = service.SubId;
            StateChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Cancels a dial in progress and closes the tunnel; true when a tunnel was closed.
        /// </summary>
        public Task<bool> DisconnectAsync()
        {
            Interlocked.Exchange(ref _dial, null)?.Cancel();
            var tunnel = Interlocked.Exchange(ref _tunnel, null);
            if (tunnel == null)
                return Task.FromResult(false);

            tunnel.Dispose();
            ConnectedSubId = null;
            StateChanged?.Invoke(this, EventArgs.Empty);
            return Task.FromResult(true);
        }
    }
}
