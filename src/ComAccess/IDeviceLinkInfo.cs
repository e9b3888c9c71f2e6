/*
 * Describes a device link for COM by its type name and offers a factory that returns the device
 * handle as an untyped object.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("273013B3-1810-47a6-BB6C-09DA5D66CA82")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceLinkInfo
    {
        [DispId(1)]
        string TypeName { get; }

        [DispId(2)]
        object CreateDeviceHandle();
    }
}
