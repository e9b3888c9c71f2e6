using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Enumeration for hardware information parameters.
    /// </summary>
    [ComVisible(false)]
    public enum HwInfoParameter
    {
        /// <summary>
        /// DS number
        /// </summary>
        DsNumber = 0,
        /// <summary>
        /// Hardware generation
        /// </summary>
        HwGeneration
    }
}
