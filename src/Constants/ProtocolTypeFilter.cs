/*
 * Lists protocol kinds; Ipv4 is 0, so it is also the default value.
 */
namespace torneTec.HostCoreServer.DeviceListProvider.Constants
{
    public enum ProtocolTypeFilter : uint
    {
        Ipv4 = 0
    }
}
