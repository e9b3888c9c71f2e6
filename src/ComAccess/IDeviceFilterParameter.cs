/*
 * Describes one filter condition for COM: a value of any type, a criteria string and a
 * FilterCriterion choice, all settable by clients.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("EACCC8BE-A0BE-41af-B05C-DC9A06820BFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceFilterParameter
    {
        [DispId(1)]
        object FilterValue { get; set; }

        [DispId(2)]
        string FilterCriteria { get; set; }

        [DispId(3)]
        FilterCriterion Criterion { get; set; }
    }
}
