/*
 * Finds the attached systems, builds a link for each (Ethernet when the system has an IP address,
 * USB otherwise), and lets the filter list decide which of them get a device handle.
 * ApplyFilterList runs every system through Scan and OpenNewDevices, and it subscribes to
 * SystemAttached so that systems attached later take the same path. CreateDeviceHandle opens the
 * connection, picks the handle class by hardware generation and keeps the handle in
 * deviceHandleList until the handle is disposed. Filter lists are read from and written to XML
 * files, so a list should be loaded before ApplyFilterList is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using torneTec.HostCoreServer.DeviceListProvider.Constants;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Finds the attached systems, filters them and opens device handles to them.
    /// </summary>
    /// <remarks>
    /// A system is accepted by a filter list if one of its active filters accepts it; a list
    /// without active filters accepts every system.
    /// </remarks>
    [Guid("D33A7AE3-03BB-4D9C-AEDB-895F18C815B6"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IDeviceListProvider)), ComSourceInterfaces(typeof(ComAccess.IDeviceListProviderEvents))]
    public class DeviceListProvider : IDeviceListProvider, ComAccess.IDeviceListProvider
    {
        /// <summary>
        /// Shared by Scan, the file methods and the COM members, and handed out as-is by
        /// FilterList, so changes made by callers take effect at the next scan.
        /// </summary>
        private readonly List<IDeviceFilter> filterList = new List<IDeviceFilter>();
        /// <summary>
        /// Holds every handle made by CreateDeviceHandle, including handles opened for other
        /// owners. A handle leaves this list only through its Disposed event.
        /// </summary>
        private readonly List<ICommonDeviceHandle> deviceHandleList = new List<ICommonDeviceHandle>();
        private InventoryView activeView = InventoryView.Network;

        #region IDeviceListProvider Members

        /// <summary>
        /// Adds the filters of the given file to the filter list.
        /// </summary>
        public void ImportFilterList(string fileName)
        {
            // Appends without checking for duplicates, so importing the same file twice doubles
            // its filters.
            this.filterList.AddRange(ReadFilterList(fileName));
        }

        /// <summary>
        /// Replaces the filter list with the filters of the given file.
        /// </summary>
        public void LoadFilterList(string fileName)
        {
            // The file is read before the list is cleared, so a file that fails to load or parse
            // leaves the current list unchanged.
            List<IDeviceFilter> filters = ReadFilterList(fileName);
            this.ResetFilterList();
            this.filterList.AddRange(filters);
        }

        /// <summary>
        /// Writes the filter list to an XML file; each value is written with its type.
        /// </summary>
        public void SaveFilterList(string fileName)
        {
            // A null Name yields no attribute, because XElement skips null content. Enum values
            // are written as their names and read back by Enum.Parse in ReadFilterList; other
            // values use invariant-culture text on both sides.
            new XElement("FilterList", this.filterList.Select(filter => new XElement("Filter",
                filter.Name == null ? null : new XAttribute("Name", filter.Name),
                new XAttribute("Active", filter.Active),
                new XAttribute("Inverted", filter.Inverted),
                filter.Select(parameter => new XElement("Parameter",
                    new XAttribute("Criterion", parameter.Criterion),
                    new XAttribute("Type", parameter.FilterValue.GetType().FullName),
                    new XAttribute("Value", Convert.ToString(parameter.FilterValue, CultureInfo.InvariantCulture))))))).Save(fileName);
        }

        /// <summary>
        /// Opens a handle for each accepted system that has none yet and raises OnNewDeviceDetected
        /// for it, then OnFilterListApplied. Systems attached later are handled the same way.
        /// </summary>
        public void ApplyFilterList()
        {
            // Removing the handler first keeps repeated calls from subscribing twice. Removing a
            // handler that isn't subscribed does nothing.
            SimulatedHardware.SystemAttached -= this.SystemAttached;
            SimulatedHardware.SystemAttached += this.SystemAttached;
            this.OpenNewDevices(SimulatedHardware.Systems);
            // Raised only after every handle for the currently attached systems has been opened
            // and announced.
            this.OnFilterListApplied?.Invoke(this, EventArgs.Empty);
        }

        public void ResetFilterList()
        {
            this.filterList.Clear();
        }

        public ICollection<IDeviceFilter> FilterList
        {
            // The live list, not a copy.
            get { return this.filterList; }
        }

        public event EventHandler OnFilterListApplied;

        public IEnumerable<ICommonDeviceHandle> DeviceHandleList
        {
            // A copy, so callers can dispose handles while they enumerate, even though disposing
            // removes the handle from the underlying list.
            get { return this.deviceHandleList.ToArray(); }
        }

        public event NewDeviceDetectedEventHandler OnNewDeviceDetected;

        [Obsolete("This method is not supported anymore. Please use 'IEnumerable<IDeviceLinkInfo> ScanForDeviceLinks(IEnumerable<IDeviceFilter>)'.", false)]
        public IEnumerable<IDeviceLinkInfo> FindDeviceLinks(IEnumerable<IDeviceFilter> filters)
        {
            return this.ScanForDeviceLinks(filters);
        }

        /// <summary>
        /// Returns the links of the attached systems that the given filters accept.
        /// </summary>
        public IEnumerable<IDeviceLinkInfo> ScanForDeviceLinks(IEnumerable<IDeviceFilter> filters)
        {
            return Scan(filters, SimulatedHardware.Systems);
        }

        [Obsolete("This method is not supported anymore. Please use 'ICommonDeviceHandle FindDeviceHandle(IDeviceLinkInfo)' and 'CreateDeviceHandle(IDeviceLinkInfo, object)'.", false)]
        public ICommonDeviceHandle RequestDeviceHandle(IDeviceLinkInfo linkInfo)
        {
            // Reuses an open handle for the link. A newly created handle gets a null owner.
            return this.FindDeviceHandle(linkInfo) ?? this.CreateDeviceHandle(linkInfo, null);
        }

        /// <summary>
        /// Returns the open handle of the given link, or null.
        /// </summary>
        public ICommonDeviceHandle FindDeviceHandle(IDeviceLinkInfo linkInfo)
        {
            // LinkOf builds fresh link objects on each call, so matching depends on how the link
            // types implement Equals. If a link has several handles, the first one opened is
            // returned.
            return this.deviceHandleList.FirstOrDefault(handle => handle.LinkInfo.Equals(linkInfo));
        }

        /// <summary>
        /// Opens a new handle to the system of the given link; it leaves the handle list when it is disposed.
        /// </summary>
        public ICommonDeviceHandle CreateDeviceHandle(IDeviceLinkInfo linkInfo, object owner)
        {
            // Throws DSErrorCodeException when no attached system has this link.
            SimulatedSystem system = FindSystem(linkInfo);
            Ipv4Info ipv4Info = linkInfo as Ipv4Info;
            // An Ipv4Info link connects by its parsed address text. Any other link passes the
            // system itself as the IO port, which matches a system without an IP address that has
            // the same port number.
            HWConnection connection = ipv4Info != null
                ? HWOperator.Communication.CreateHWConnection(system.Generation, system.SerialNumber, IPAddress.Parse(ipv4Info.AddressText))
                : HWOperator.Communication.CreateHWConnection(system.Generation, system.SerialNumber, system);
            // SmartHil systems get a HilDeviceHandle and all other generations get an
            // RpDeviceHandle. There is no check for an existing handle, so each call opens another
            // connection.
            CommonDeviceHandle handle = system.Generation == HWGeneration.SmartHil
                ? new HilDeviceHandle(connection, linkInfo, owner)
                : new RpDeviceHandle(connection, linkInfo, owner);
            // Removes the handle from deviceHandleList when it is disposed, which keeps
            // FindDeviceHandle from returning a closed handle.
            handle.Disposed += delegate { this.deviceHandleList.Remove(handle); };
            this.deviceHandleList.Add(handle);
            return handle;
        }

        /// <summary>
        /// Reads a hardware information parameter from the system of the given link.
        /// </summary>
        /// <returns>The DS number as uint or the hardware generation as HWGeneration</returns>
        public object QueryHwInfoParameter(IDeviceLinkInfo linkInfo, HwInfoParameter parameter)
        {
            SimulatedSystem system = FindSystem(linkInfo);
            // Any parameter other than DsNumber returns the hardware generation.
            if (parameter == HwInfoParameter.DsNumber)
                return system.DsNumber;
            return system.Generation;
        }

        public void ChangeInventoryView(InventoryView view)
        {
            // Setting the current view again raises no ViewChanged.
            if (this.activeView == view)
                return;
            this.activeView = view;
            this.ViewChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ViewChanged;

        public InventoryView ActiveView
        {
            get { return this.activeView; }
        }

        #endregion

        #region Explicit interface proxy implementation

        void ComAccess.IDeviceListProvider.AddFilter(ComAccess.IDeviceFilter filter)
        {
            // Throws InvalidCastException if the COM object doesn't also implement IDeviceFilter.
            this.filterList.Add((IDeviceFilter)filter);
        }

        void ComAccess.IDeviceListProvider.RemoveFilter(ComAccess.IDeviceFilter filter)
        {
            // Removes only the first equal entry and does nothing if the filter isn't in the list.
            this.filterList.Remove((IDeviceFilter)filter);
        }

        void ComAccess.IDeviceListProvider.ClearFilterList()
        {
            this.ResetFilterList();
        }

        ComAccess.IDeviceFilter[] ComAccess.IDeviceListProvider.FilterList
        {
            get { return this.filterList.Cast<ComAccess.IDeviceFilter>().ToArray(); }
        }

        object[] ComAccess.IDeviceListProvider.DeviceHandleList
        {
            get { return this.deviceHandleList.ToArray<object>(); }
        }

        void ComAccess.IDeviceListProvider.ImportFilterList(string fileName)
        {
            this.ImportFilterList(fileName);
        }

        void ComAccess.IDeviceListProvider.LoadFilterList(string fileName)
        {
            this.LoadFilterList(fileName);
        }

        void ComAccess.IDeviceListProvider.SaveFilterList(string fileName)
        {
            this.SaveFilterList(fileName);
        }

        #endregion

        /// <summary>
        /// The interface type of a link
        /// </summary>
        internal static InterfaceTypeFilter InterfaceTypeOf(IDeviceLinkInfo linkInfo)
        {
            // Ipv4Info maps to Ethernet and UsbInfo to Usb; any other link type is Unknown.
            if (linkInfo is Ipv4Info)
                return InterfaceTypeFilter.Ethernet;
            return linkInfo is UsbInfo ? InterfaceTypeFilter.Usb : InterfaceTypeFilter.Unknown;
        }

        private void SystemAttached(object sender, EventArgs e)
        {
            // The attached system arrives as the sender, so only that system is scanned.
            this.OpenNewDevices(new[] { (SimulatedSystem)sender });
        }

        /// <summary>
        /// Opens a handle for each of the given systems that the filter list accepts and that has none yet.
        /// </summary>
        private void OpenNewDevices(IEnumerable<SimulatedSystem> systems)
        {
            // Runs on both the initial apply and each later attach. Systems that already have a
            // handle, whatever its owner, are skipped.
            foreach (IDeviceLinkInfo linkInfo in Scan(this.filterList, systems))
            {
                if (this.FindDeviceHandle(linkInfo) == null)
                    this.OnNewDeviceDetected?.Invoke(this, new DeviceDetectedEventArgs(this.CreateDeviceHandle(linkInfo, this)));
            }
        }

        private static List<IDeviceLinkInfo> Scan(IEnumerable<IDeviceFilter> filters, IEnumerable<SimulatedSystem> systems)
        {
            // A filter accepts a system when all of its parameters match, XOR Inverted. For an
            // inverted filter with DsNumber = 5, DS 5 gives true != true, so it is rejected, while
            // DS 7 gives false != true, so it is accepted. A filter without parameters accepts
            // every system, or none if it is inverted.
            IDeviceFilter[] activeFilters = filters.Where(filter => filter.Active).ToArray();
            return (from system in systems
                    let linkInfo = LinkOf(system)
                    where activeFilters.Length == 0 || activeFilters.Any(filter => filter.All(parameter => Matches(parameter, system, linkInfo)) != filter.Inverted)
                    select linkInfo).ToList();
        }

        /// <summary>
        /// Checks a filter parameter against a system: numbers (and enums as their numbers) or texts.
        /// </summary>
        private static bool Matches(IDeviceFilterParameter parameter, SimulatedSystem system, IDeviceLinkInfo linkInfo)
        {
            object value = parameter.FilterValue;
            Ipv4Info ipv4Info = linkInfo as Ipv4Info;
            switch (parameter.Criterion)
            {
                case FilterCriterion.InterfaceType:
                    // Enum filter values take part as their underlying numbers, so
                    // InterfaceTypeFilter.Usb matches a UsbInfo link.
                    return IsNumber(value, (uint)InterfaceTypeOf(linkInfo));
                case FilterCriterion.ProtocolType:
                    // Only Ethernet links can match, and only when the value equals the Ipv4
                    // protocol number.
                    return ipv4Info != null && IsNumber(value, (uint)ProtocolTypeFilter.Ipv4);
                case FilterCriterion.IpAddress:
                    return ipv4Info != null && IsNumber(value, ipv4Info.IpAddress);
                case FilterCriterion.SerialNumber:
                    return IsNumber(value, system.SerialNumber);
                case FilterCriterion.DsNumber:
                    return IsNumber(value, system.DsNumber);
                case FilterCriterion.AliasName:
                    // The comparison is ordinal and case-sensitive. A value that isn't a string
                    // becomes null and so matches only a null name.
                    return value as string == system.AliasName;
                case FilterCriterion.SystemName:
                    return value as string == system.SystemName;
                case FilterCriterion.BoardName:
                    return value as string == system.BoardName;
            }
            // An unhandled criterion never matches, so an inverted filter that uses it accepts
            // every system.
            return false;
        }

        private static bool IsNumber(object value, uint number)
        {
            // Strings are excluded, so "5" never matches 5. Other convertible values go through
            // Convert.ToInt64, which rounds 5.4 to 5 and gives it a match; a signed -1 stays -1
            // and never equals any uint.
            return value is IConvertible && !(value is string) && Convert.ToInt64(value, CultureInfo.InvariantCulture) == number;
        }

        private static IDeviceLinkInfo LinkOf(SimulatedSystem system)
        {
            // An IP address always wins over USB, even if the system also has a port.
            if (system.IpAddress != null)
                return new Ipv4Info(system.IpAddress, system.SerialNumber);
            return new UsbInfo(system.SerialNumber);
        }

        /// <summary>
        /// The attached system of a link
        /// </summary>
        private static SimulatedSystem FindSystem(IDeviceLinkInfo linkInfo)
        {
            // Compares the link of every attached system with the given link, in attach order.
            SimulatedSystem system = SimulatedHardware.Systems.FirstOrDefault(s => LinkOf(s).Equals(linkInfo));
            if (system == null)
                throw new DSErrorCodeException(string.Format("No system is attached at the link \"{0}\".", linkInfo));
            return system;
        }

        /// <summary>
        /// Reads the filters of a filter list file.
        /// </summary>
        private static List<IDeviceFilter> ReadFilterList(string fileName)
        {
            List<IDeviceFilter> filters = new List<IDeviceFilter>();
            // Only direct Filter children of the root are read; other elements are ignored.
            foreach (XElement element in XDocument.Load(fileName).Root.Elements("Filter"))
            {
                DeviceFilter filter = new DeviceFilter();
                filter.Name = (string)element.Attribute("Name");
                // A missing Active attribute means active, and a missing Inverted attribute means
                // not inverted.
                filter.Active = (bool?)element.Attribute("Active") ?? true;
                filter.Inverted = (bool?)element.Attribute("Inverted") ?? false;
                foreach (XElement parameter in element.Elements("Parameter"))
                {
                    // The type name written by SaveFilterList is resolved here, and loading throws
                    // if it can't be found.
                    Type type = Type.GetType((string)parameter.Attribute("Type"), true);
                    string text = (string)parameter.Attribute("Value");
                    // Enums are parsed from their names; other types are converted from
                    // invariant-culture text, which throws on text that doesn't fit the type.
                    object value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                    filter.Add(new ComAccess.DeviceFilterParameter((string)parameter.Attribute("Criterion"), value));
                }
                filters.Add(filter);
            }
            return filters;
        }
    }
}
