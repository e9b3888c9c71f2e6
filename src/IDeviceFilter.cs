using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Interface defining a filter for devices
    /// </summary>
    /// <remarks>
    /// <code>
    /// The values of the enumeration <i>FilterCriterion</i> define the properties on which the filage can be applied:
    /// AliasName          name of the device
    /// InterfaceType      type of the interface to communicate with the device (i.e. USB, Ethernet,...)
    /// IpAddress          IP address of the device
    /// ProtocolType       type of the protocol to communicate with the device (i.e. TCP, UDP, PPP, USB,...)
    /// SerialNumber       serial number of the device
    /// DsNumber       ds number of the device
    /// SystemName         name of the device system name
    /// BoardName          name of the corresponding RTI-CAN board which is provided by the device
    ///
    /// If the collection of filters contain several filter parameters, the parameters are linked
    /// according the logic AND. E.g. the collection contains a filter for "AliasName" and one for "SerialNumber",
    /// so devices are selected that have the specified alias name AND the specified serial number.
    /// A filter for the OR logic must be defined as new object.
    /// </code>
    /// </remarks>
    [ComVisible(false)]
    public interface IDeviceFilter : ICollection<IDeviceFilterParameter>
    {
        /// <summary>
        /// Returns true if the filter behaves invertedly, otherwise false.
        /// </summary>
        bool Inverted { get; set; }
        /// <summary>
        /// Sets/returns whether the filter is enabled or not
        /// </summary>
        bool Active { get; set; }
        /// <summary>
        /// The Name of the filter
        /// </summary>
        string Name { get; set; }
    }
}
