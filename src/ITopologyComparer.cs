/*
 * Receives a comparison as Open and Close calls by element ID for matched and missing elements,
 * plus named differences with any number of parameters.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface ITopologyComparer
    {
        void OpenMatch(string elementId);
        void CloseMatch(string elementId);

        void OpenMissing(string elementId);
        void CloseMissing(string elementId);

        void AddDifference(
            string name, 
            params object[] parameters);
    }
}
