using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{

    /// <summary>
    /// Represents information about a communication link.
    /// </summary>
    /// <remarks>
    /// Object which describes the device and the way to connect. The object also creates a device handle.
    /// </remarks>
    [ComVisible(false)]
    public interface IDeviceLinkInfo
    {
        /// <summary>
        /// Gets the type of the communication link.
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// Creates a handle to the device.
        /// </summary>
        /// <returns>ICommonDeviceHandle instance to access the device</returns>
        [Obsolete("This method is not supported anymore. Please use 'ICommonDeviceHandle CreateDeviceHandle(object)'.")]
        ICommonDeviceHandle CreateDeviceHandle();

        /// <summary>
        /// Creates a handle to the device.
        /// </summary>
        /// <param name="owner">Owner object of the handle</param>
        /// <returns>ICommonDeviceHandle instance to access the device</returns>
        ICommonDeviceHandle CreateDeviceHandle(object owner);
    }
}
