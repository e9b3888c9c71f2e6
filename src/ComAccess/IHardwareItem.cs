/*
 * Exposes a hardware item's UpdateRequired flag to COM, with no explicit dispatch ID.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("3692D5F8-C87D-4424-AFE4-62D84194528A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHardwareItem
    {
        bool UpdateRequired { get; }
    }
}
