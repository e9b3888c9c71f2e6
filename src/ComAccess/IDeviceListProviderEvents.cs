/*
 * Declares a dispatch-only event interface through which COM clients get the new-device callback
 * at ID 1000, with the detected device in its arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("058F15D2-FF6F-4011-A6F7-C65EF1C82B1D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDeviceListProviderEvents
    {
        [DispId(1000)]
        void OnNewDeviceDetected(
            object sender,
            DeviceDetectedEventArgs e);
    }
}
