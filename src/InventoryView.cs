/*
 * Lists the two inventory views; no member is 0, so default(InventoryView) names neither.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public enum InventoryView
    {
        Network = 1,
        Hardware = 2
    }
}
