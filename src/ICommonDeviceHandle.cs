using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Represents a device handle.
    /// </summary>
    [ComVisible(false)]
    public interface ICommonDeviceHandle : IDisposable
    {
        /// <summary>
        /// Returns the DS number of the device. This must be unique for all handles of a device. Usually this value is read from memory.
        /// </summary>
        uint DsNumber { get; }

        /// <summary>
        /// Returns the serial number of the device. This must be unique for all handles of a device. Usually this value is read from memory.
        /// </summary>
        uint SerialNumber { get; }

        /// <summary>
        /// Returns the hardware generation.
        /// </summary>
        string HardwareGeneration { get; }

        /// <summary>
        /// Returns the hardware item tree.
        /// </summary>
        IHardwareItem Inventory { get; }

        /// <summary>
        /// Returns the IDeviceLinkInfo object of the device this handle is associated with.
        /// </summary>
        IDeviceLinkInfo LinkInfo { get; }

        /// <summary>
        /// Event which is raised, when the associated device has been removed from the system (e.g. USB unplugged).
        /// </summary>
        event EventHandler OnSystemInaccessible;

        /// <summary>
        /// Event which is raised, when the associated device is not available or well connected (e.g. Ethernet cable unplugged).
        /// </summary>
        event EventHandler OnSystemInvisible;


        /// <summary>
        /// Owner of the device handle
        /// </summary>
        object Owner { get; }

    }
}
