using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// Creates and deletes HWConnection objects
    /// </summary>
    [ComVisible(false)]
    public interface IHWCommunication
    {
        /// <summary>
        /// Creates an Ethernet-based HWConnection object
        /// </summary>
        /// <param name="hwGeneration">HW generation</param>
        /// <param name="serialNumber">Serial number of desired HW</param>
        /// <param name="ipAddress">IP address of desired HW</param>
        /// <returns>Ethernet HWConnection object</returns>
        HWConnection CreateHWConnection(
            HWGeneration hwGeneration,
            uint serialNumber,
            System.Net.IPAddress ipAddress);

        /// <summary>
        /// Creates a USB-based HWConnection object
        /// </summary>
        /// <param name="serialNumber">Serial number of desired HW</param>
        /// <param name="ioPort">IO port number of desired HW</param>
        /// <returns>USB-based HWConnection object</returns>
        HWConnection CreateHWConnection(
            HWGeneration hwGeneration,
            uint serialNumber,
            IIOPort ioPort);

        /// <summary>
        /// Deletes HWConnection object
        /// </summary>
        /// <param name="hwHandle">HWConnection object to be deleted</param>
        void DeleteHWConnection(HWConnection hwHandle);
    }
}
