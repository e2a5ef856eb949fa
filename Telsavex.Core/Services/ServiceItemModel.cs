namespace Telsavex.Core.Services
{
    /// <summary>
    /// One subscription of the signed-in user; Server is the VPN endpoint as host:port.
    /// </summary>
    public class ServiceItemModel
    {
        public string SubId { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public bool IsUsed { get; set; }
        public string ExpireDate { get; set; } = string.Empty;
        public string Server { get; set; } = string.Empty;
    }
}
