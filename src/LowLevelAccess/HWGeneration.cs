using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// Hardware generation
    /// </summary>
    [ComVisible(false)]
    public enum HWGeneration
    {
        /// <summary>
        /// Unknown is the default, 0.
        /// </summary>
        Unknown,

        /// <summary>
        /// RapidPRO
        /// </summary>
        RapidPro,

        /// <summary>
        /// SmartHIL
        /// </summary>
        SmartHil
    }
}
