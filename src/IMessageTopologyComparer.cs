/*
 * Adds a SubmitMessages call to the topology comparer contract.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IMessageTopologyComparer : ITopologyComparer
    {
        void SubmitMessages();
    }
}
