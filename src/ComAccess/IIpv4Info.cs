/*
 * Extends the COM link info with a settable IPv4 address, as a number and as text, and a settable
 * serial number. The base members are redeclared because COM omits inherited ones.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("99F71BE6-B74E-4ae0-AB02-7C519A31C032")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIpv4Info : IDeviceLinkInfo
    {
        [DispId(1)]
        new string TypeName { get; }

        [DispId(2)]
        new object CreateDeviceHandle();

        [DispId(101)]
        uint IpAddress { get; set; }

        [DispId(102)]
        string AddressText { get; set; }

        [DispId(103)]
        uint SerialNumber { get; set; }
    }
}
