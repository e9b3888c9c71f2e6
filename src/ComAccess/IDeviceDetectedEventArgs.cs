/*
 * Exposes a detected device's handle to COM as a plain object, which clients must cast to a handle
 * interface.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("BD72331D-F976-48a3-9585-76A9C9317400")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceDetectedEventArgs
    {
        [DispId(1)]
        object DeviceHandle { get; }
    }
}
