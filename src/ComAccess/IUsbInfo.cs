/*
 * Extends the COM link info with a settable serial number and redeclares the base members with
 * their dispatch IDs, because COM omits inherited ones.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("B2F65583-75A9-4d61-906D-FC3A66229FCB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUsbInfo : IDeviceLinkInfo
    {
        [DispId(1)]
        new string TypeName { get; }

        [DispId(2)]
        new object CreateDeviceHandle();

        [DispId(101)]
        uint SerialNumber { get; set; }
    }
}
