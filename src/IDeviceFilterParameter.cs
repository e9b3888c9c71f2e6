using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Interface defining a filter criterion of a device filter
    /// </summary>
    [ComVisible(false)]
    public interface IDeviceFilterParameter : IEquatable<IDeviceFilterParameter>, IComparable<IDeviceFilterParameter>
    {
        /// <summary>
        /// Gets or sets the value for the filter criterion.
        /// </summary>
        object FilterValue { get; set; }
        /// <summary>
        /// Gets or sets the string representation of the filter criterion to be applied.
        /// </summary>
        string FilterCriteria { get; set; }
        /// <summary>
        /// Gets or sets the filter criterion to be applied.
        /// </summary>
        FilterCriterion Criterion { get; set; }
    }
}
