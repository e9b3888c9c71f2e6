/*
 * Defines the COM dual interface that every device handle shares. It gives fixed dispatch IDs 100
 * to 104 to the identity numbers, hardware generation, link info and inventory.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("401A739E-A16D-452b-A76F-F425DB1F0D75")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommonDeviceHandle
    {
        [DispId(100)]
        uint DsNumber { get; }

        [DispId(101)]
        uint SerialNumber { get; }

        [DispId(102)]
        string HardwareGeneration { get; }

        [DispId(103)]
        IDeviceLinkInfo LinkInfo { get; }
        
        [DispId(104)]
        IHardwareItem Inventory { get; }
    }
}
