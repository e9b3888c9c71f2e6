/*
 * Declares the COM-visible new-device delegate and a disposable per-link provider. The provider
 * returns a device handle, answers parameter queries and raises OnDeviceAccessible.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    [ComVisible(true)]
    public delegate void NewDeviceDetectedEventHandler(
        object sender,
        DeviceDetectedEventArgs e);

    public interface IDeviceProvider : IDisposable
    {
        IDeviceLinkInfo DeviceLinkInfo { get; }

        ICommonDeviceHandle GetDeviceHandle();

        object QueryParameter(HwInfoParameter parameter);

        event NewDeviceDetectedEventHandler OnDeviceAccessible;
    }
}
