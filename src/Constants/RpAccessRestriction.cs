/*
 * Defines access restriction levels for COM, with its own dispatch ID on each member.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.Constants
{
    [ComVisible(true)]
    [Guid("F98E0DD4-A3BF-45b8-B9D4-EE97D48B9B19")]
    public enum RpAccessRestriction
    {
        [DispId(0x00000000)]
        None = 0x00000000,

        [DispId(1)]
        ByApplications = 100,

        /// <summary>
        /// Shares 0 with None, so the two compare equal and ToString may print either name.
        /// </summary>
        [DispId(2)]
        BasicDevice = 0x00000000,

        [DispId(3)]
        SharedAccessGuaranteed = 0x00001000,

        [DispId(4)]
        RTApplicationLocked = 0x00002000,

        /// <summary>
        /// 0x3000 equals SharedAccessGuaranteed combined with RTApplicationLocked.
        /// </summary>
        [DispId(5)]
        Exclusive = 0x00003000
    }
}
