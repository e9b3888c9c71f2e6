using System.Runtime.InteropServices;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Gives access to the one shared device list provider.
    /// </summary>
    /// <remarks>
    /// Every instance of this class hands out the same provider, so that only one provider accesses the devices.
    /// </remarks>
    [Guid("739CAD39-6C9C-4FCE-A7F7-B1E720994CEF"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IDeviceListProviderSingleton))]
    public class DeviceListProviderSingleton : IDeviceListProviderSingleton, ComAccess.IDeviceListProviderSingleton
    {
        /// <summary>
        /// The shared provider
        /// </summary>
        private static readonly DeviceListProvider instance = new DeviceListProvider();

        /// <summary>
        /// The shared device list provider
        /// </summary>
        public IDeviceListProvider Instance
        {
            get { return instance; }
        }

        #region Explicit interface proxy implementation

        ComAccess.IDeviceListProvider ComAccess.IDeviceListProviderSingleton.Instance
        {
            get { return instance; }
        }

        #endregion
    }
}
