using torneTec.Common.AssemblyLoader;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Factory providing access to device list provider instances.
    /// </summary>
    public static class DeviceListProviderFactory
    {
        /// <summary>
        /// Static DeviceListProviderSingleton instance
        /// </summary>
        private static IDeviceListProviderSingleton internalFactory = AssemblyLoad.CreateObject<IDeviceListProviderSingleton>("torneTec.HostCoreServer.DeviceListProvider.DeviceListProviderSingleton");

        /// <summary>
        /// Returns the shared device list provider.
        /// </summary>
        /// <returns>The device list provider held by the singleton</returns>
        public static IDeviceListProvider GetSingleton()
        {
            // Every caller receives the same provider instance.
            return internalFactory.Instance;
        }

        /// <summary>
        /// Creates a new device list provider.
        /// </summary>
        /// <returns>A new device list provider instance</returns>
        public static IDeviceListProvider CreateInstance()
        {
            // Unlike GetSingleton, this returns a separate provider each time, which then accesses
            // devices on its own.
            return AssemblyLoad.CreateObject<IDeviceListProvider>("torneTec.HostCoreServer.DeviceListProvider.DeviceListProvider");
        }
    }
}
