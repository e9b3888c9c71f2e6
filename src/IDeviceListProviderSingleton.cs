/*
 * Gives managed callers the shared provider through Instance; the interface is hidden from COM.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    #region IDeviceListProviderSingleton

    [ComVisible(false)]
    public interface IDeviceListProviderSingleton
    {
        IDeviceListProvider Instance { get; }
    }

    #endregion
}
