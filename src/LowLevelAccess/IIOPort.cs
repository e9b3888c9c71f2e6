using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// IO port a USB-based system is connected to
    /// </summary>
    [ComVisible(false)]
    public interface IIOPort
    {
        /// <summary>
        /// Number of the port
        /// </summary>
        uint PortNumber { get; }
    }
}
