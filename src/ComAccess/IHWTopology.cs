/*
 * Extends the COM hardware-item interface with a read-only device name at dispatch ID 200.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("1758A5F2-D9CA-4441-9D16-60B1EBA1D148")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHWTopology : IHardwareItem
    {
        [DispId(200)]
        string DeviceName { get; }
    }
}
