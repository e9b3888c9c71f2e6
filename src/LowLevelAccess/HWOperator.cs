using System.Runtime.InteropServices;
using torneTec.Common.AssemblyLoader;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// Factoryclass to get the HardwareConnectionOperator
    /// </summary>
    [ComVisible(false)]
    public static class HWOperator
    {
        /// <summary>
        /// Static hardware object
        /// </summary>
        private static IHWCommunication hwCommunication = AssemblyLoad.CreateObjectEx<IHWCommunication>("torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess.HWCommunication");

        /// <summary>
        /// Issues Hardware information
        /// </summary>
        public static IHWCommunication Communication
        {
            // The instance is created once, when the type is first initialized, and every caller
            // shares it.
            get { return hwCommunication; }
        }
    }
}
