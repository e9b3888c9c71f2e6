/*
 * Lists link interface kinds; Unknown is implicitly 0 and is therefore the default.
 */
namespace torneTec.HostCoreServer.DeviceListProvider.Constants
{
    public enum InterfaceTypeFilter : uint
    {
        Unknown,
        Ethernet = 1, 
        Usb = 2
    }
}
