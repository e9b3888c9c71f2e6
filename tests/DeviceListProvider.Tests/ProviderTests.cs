/*
 * Tests the device list provider. It covers the shared singleton and separate instances, saving
 * and loading filter lists, and scanning for links through filters. It also covers opening and
 * finding handles, hardware queries, view changes, HWOperator connections and the handle events on
 * detach and hide. The constructor reloads devices.xml into SimulatedHardware, so each fact starts
 * from the same three reachable systems. Dispose disposes every handle of this fact's provider and
 * of the singleton, then deletes the temp file. The singleton outlives the fact, and without this
 * it would still hold handles that an earlier fact opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using torneTec.HostCoreServer.DeviceListProvider.Constants;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using Xunit;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;
using ComFilterParameter = torneTec.HostCoreServer.DeviceListProvider.ComAccess.DeviceFilterParameter;

namespace torneTec.HostCoreServer.DeviceListProvider.Tests
{
    public class ProviderTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file at once; the filter fact writes into it and
        /// Dispose removes it.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        private readonly IDeviceListProvider provider = DeviceListProviderFactory.CreateInstance();

        public ProviderTests()
        {
            SimulatedHardware.Load(Path.Combine(AppContext.BaseDirectory, "devices.xml"));
        }

        public void Dispose()
        {
            foreach (ICommonDeviceHandle handle in provider.DeviceHandleList.Concat(DeviceListProviderFactory.GetSingleton().DeviceHandleList))
                handle.Dispose();
            File.Delete(file);
        }

        /// <summary>
        /// Builds a DeviceFilter from parameters; within one filter all parameters must match, as
        /// the scan facts show.
        /// </summary>
        internal static DeviceFilter Filter(params IDeviceFilterParameter[] parameters)
        {
            var filter = new DeviceFilter();
            foreach (IDeviceFilterParameter parameter in parameters)
                filter.Add(parameter);
            return filter;
        }

        /// <summary>
        /// Wraps any value in the COM parameter class, which takes object values, so facts can pass
        /// enums, uints, ints and strings alike.
        /// </summary>
        internal static IDeviceFilterParameter Parameter(FilterCriterion criterion, object value)
        {
            return new ComFilterParameter(criterion, value);
        }

        /// <summary>
        /// Runs a scan with the given filters and turns each link into its text, such as "USB -
        /// SN:1002", so results compare as strings in the order returned.
        /// </summary>
        private string[] Scan(params DeviceFilter[] filters)
        {
            return provider.ScanForDeviceLinks(filters).Select(link => link.ToString()).ToArray();
        }

        [Fact]
        public void SingletonIsSharedAndCreateInstanceIsSeparate()
        {
            // The Instance of any new DeviceListProviderSingleton, through either interface, is
            // the object that GetSingleton returns.
            Assert.Same(DeviceListProviderFactory.GetSingleton(), new DeviceListProviderSingleton().Instance);
            Assert.Same(DeviceListProviderFactory.GetSingleton(), ((ComAccess.IDeviceListProviderSingleton)new DeviceListProviderSingleton()).Instance);
            Assert.NotSame(DeviceListProviderFactory.CreateInstance(), DeviceListProviderFactory.CreateInstance());
        }

        [Fact]
        public void FilterListSavedLoadsBackEqualImportAddsAndResetEmpties()
        {
            // Mixes a generic parameter with COM ones and an enum value, to check that value types
            // survive the file.
            DeviceFilter filter = Filter(new DeviceFilterParameter<uint>(FilterCriterion.SerialNumber, 1001u),
                Parameter(FilterCriterion.AliasName, "Bench1"), Parameter(FilterCriterion.InterfaceType, InterfaceTypeFilter.Ethernet));
            filter.Name = "Bench";
            filter.Inverted = true;
            filter.Active = false;
            provider.FilterList.Add(filter);
            // SaveFilterList writes the filter with its name and its Inverted and Active flags to
            // the temp file.
            provider.SaveFilterList(file);

            IDeviceListProvider other = DeviceListProviderFactory.CreateInstance();
            // LoadFilterList replaces the existing list: the empty filter added first is gone, and
            // only the saved one remains.
            other.FilterList.Add(new DeviceFilter());
            other.LoadFilterList(file);
            IDeviceFilter loaded = Assert.Single(other.FilterList);
            // The loaded parameters equal the saved ones, and the InterfaceType value comes back
            // as the InterfaceTypeFilter enum rather than a bare number.
            Assert.Equal(filter.ToArray(), loaded.ToArray());
            Assert.IsType<InterfaceTypeFilter>(loaded.Last().FilterValue);
            Assert.Equal(("Bench", true, false), (loaded.Name, loaded.Inverted, loaded.Active));

            ((ComAccess.IDeviceListProvider)other).ImportFilterList(file);
            // ImportFilterList adds to the list instead, so importing the same file gives two
            // filters.
            Assert.Equal(2, ((ComAccess.IDeviceListProvider)other).FilterList.Length);
            other.ResetFilterList();
            Assert.Empty(other.FilterList);
        }

        [Fact]
        public void ScanJoinsParametersByAndAndFiltersByOr()
        {
            // With no filter, every reachable system is found: three.
            Assert.Equal(3, Scan().Length);
            // Parameters in one filter join by AND: Ethernet together with DsNumber 6001 leaves
            // only the SmartHil at 127.0.0.3.
            Assert.Equal(new[] { "Ipv4 - IP:127.000.000.003 SN:2001" },
                Scan(Filter(Parameter(FilterCriterion.InterfaceType, InterfaceTypeFilter.Ethernet), Parameter(FilterCriterion.DsNumber, 6001u))));
            Assert.Equal(new[] { "Ipv4 - IP:127.000.000.002 SN:1001", "USB - SN:1002" },
                Scan(Filter(Parameter(FilterCriterion.SerialNumber, 1002)), Filter(Parameter(FilterCriterion.AliasName, "Bench1"))));
        }

        [Fact]
        public void ScanInvertsFiltersAndSkipsInactiveOnes()
        {
            // The interface type is given here as a uint rather than the enum, and it still
            // matches.
            DeviceFilter usb = Filter(Parameter(FilterCriterion.InterfaceType, (uint)InterfaceTypeFilter.Usb));
            // An inverted filter passes the systems it does not match, which here are the two
            // Ethernet systems.
            usb.Inverted = true;
            Assert.Equal(2, Scan(usb).Length);
            // An inactive filter is ignored, and with no active filter all three systems pass.
            usb.Active = false;
            Assert.Equal(3, Scan(usb).Length);
            // The inactive filter adds nothing to the OR, so only RapidPro-Desk, the USB system,
            // is found.
            Assert.Equal(new[] { "USB - SN:1002" }, Scan(usb, Filter(Parameter(FilterCriterion.SystemName, "RapidPro-Desk"))));
        }

        [Fact]
        public void ScanChecksProtocolAddressAndBoardName()
        {
            // ProtocolType Ipv4 matches the two Ethernet systems.
            Assert.Equal(2, Scan(Filter(Parameter(FilterCriterion.ProtocolType, ProtocolTypeFilter.Ipv4))).Length);
            // The IpAddress criterion takes the numeric address from Ipv4Info, and the serial 0
            // given here plays no part.
            Assert.Equal(new[] { "Ipv4 - IP:127.000.000.003 SN:2001" },
                Scan(Filter(Parameter(FilterCriterion.IpAddress, new Ipv4Info("127.0.0.3", 0).IpAddress))));
            // BoardName compares case-sensitively: two systems match "RP-Board" and none match
            // "rp-board".
            Assert.Equal(2, Scan(Filter(Parameter(FilterCriterion.BoardName, "RP-Board"))).Length);
            Assert.Empty(Scan(Filter(Parameter(FilterCriterion.BoardName, "rp-board"))));
        }

        [Fact]
        public void ApplyOpensHandlesAndDetectsSystemsAttachedLater()
        {
            var events = new List<string>();
            provider.OnNewDeviceDetected += (sender, e) =>
            {
                // The handler checks that the COM view of the event args carries the handle too.
                Assert.NotNull(((ComAccess.IDeviceDetectedEventArgs)e).DeviceHandle);
                events.Add(e.DeviceHandle.LinkInfo.ToString());
            };
            provider.OnFilterListApplied += (sender, e) => events.Add("applied");
            provider.FilterList.Add(Filter(Parameter(FilterCriterion.InterfaceType, InterfaceTypeFilter.Ethernet)));

            // Applying opens a handle for each system that passes, raises OnNewDeviceDetected for
            // each in system order, and then raises OnFilterListApplied once.
            provider.ApplyFilterList();
            Assert.Equal(new[] { "Ipv4 - IP:127.000.000.002 SN:1001", "Ipv4 - IP:127.000.000.003 SN:2001", "applied" }, events);
            // The provider sets itself as owner of the handles it opens.
            Assert.All(provider.DeviceHandleList, handle => Assert.Same(provider, handle.Owner));
            // A second apply detects no new device and only raises applied again, which makes four
            // entries.
            provider.ApplyFilterList();
            Assert.Equal(4, events.Count);

            SimulatedHardware.Attach(new SimulatedSystem { Generation = HWGeneration.RapidPro, IpAddress = "127.0.0.4", SerialNumber = 1003 });
            SimulatedHardware.Attach(new SimulatedSystem { Generation = HWGeneration.RapidPro, PortNumber = 2, SerialNumber = 1004 });
            Assert.Equal("Ipv4 - IP:127.000.000.004 SN:1003", events.Last());
            Assert.Equal(3, provider.DeviceHandleList.Count());
        }

        [Fact]
        public void LinksCreateHandlesThroughTheSharedProviderAndDisposedHandlesLeave()
        {
            // Links create their handles through the shared singleton, not through this fact's
            // provider.
            IDeviceListProvider shared = DeviceListProviderFactory.GetSingleton();
            var link = new Ipv4Info("127.0.0.2", 1001);
            // For a RapidPro system the link's CreateDeviceHandle gives an RpDeviceHandle, takes
            // the argument as owner and reads DsNumber 5001 from the system.
            ICommonDeviceHandle handle = link.CreateDeviceHandle("owner");
            Assert.IsType<RpDeviceHandle>(handle);
            Assert.Equal(("owner", "RapidPro", 1001u, 5001u), (handle.Owner, handle.HardwareGeneration, handle.SerialNumber, handle.DsNumber));
            // FindDeviceHandle matches an equal link built anew, and RequestDeviceHandle returns
            // the open handle instead of a second one.
            Assert.Same(handle, shared.FindDeviceHandle(new Ipv4Info("127.0.0.2", 1001)));
            Assert.Same(handle, shared.RequestDeviceHandle(link));

            // The COM link interface creates a handle without an owner argument, and it joins the
            // list after the first.
            ICommonDeviceHandle usbHandle = (ICommonDeviceHandle)((ComAccess.IDeviceLinkInfo)new UsbInfo(1002)).CreateDeviceHandle();
            Assert.Equal(new[] { handle, usbHandle }, shared.DeviceHandleList);
            // Disposing a handle removes it from the provider's list, so Find returns null and the
            // COM list holds only the USB handle.
            handle.Dispose();
            Assert.Null(shared.FindDeviceHandle(link));
            Assert.Equal(new object[] { usbHandle }, ((ComAccess.IDeviceListProvider)shared).DeviceHandleList);

            // Requesting after dispose opens a new handle, which Find then returns.
            ICommonDeviceHandle requested = shared.RequestDeviceHandle(link);
            Assert.NotSame(handle, requested);
            Assert.Same(requested, shared.FindDeviceHandle(link));
        }

        [Fact]
        public void UnknownLinkThrows()
        {
            // A serial that matches no reachable system, or an address and a serial that belong to
            // different systems, throws DSErrorCodeException, for handles and queries alike.
            Assert.Throws<DSErrorCodeException>(() => provider.CreateDeviceHandle(new UsbInfo(9), null));
            Assert.Throws<DSErrorCodeException>(() => provider.QueryHwInfoParameter(new Ipv4Info("127.0.0.3", 1001), HwInfoParameter.DsNumber));
            Assert.Throws<DSErrorCodeException>(() => provider.CreateDeviceHandle(new Ipv4Info("127.0.0.2", 1002), null));
        }

        [Fact]
        public void QueryHwInfoParameterReadsTheSystem()
        {
            // The USB system's DsNumber comes back as the uint 5002, and the generation comes back
            // as a HWGeneration value.
            Assert.Equal(5002u, provider.QueryHwInfoParameter(new UsbInfo(1002), HwInfoParameter.DsNumber));
            Assert.Equal(HWGeneration.SmartHil, provider.QueryHwInfoParameter(new Ipv4Info("127.0.0.3", 2001), HwInfoParameter.HwGeneration));
        }

        [Fact]
        public void ChangingTheViewRaisesViewChangedOnce()
        {
            int changes = 0;
            provider.ViewChanged += (sender, e) => changes++;
            // The view starts at Network, and a change to the view already active raises no event,
            // so two calls with Hardware count one.
            Assert.Equal(InventoryView.Network, provider.ActiveView);
            provider.ChangeInventoryView(InventoryView.Hardware);
            provider.ChangeInventoryView(InventoryView.Hardware);
            Assert.Equal(InventoryView.Hardware, provider.ActiveView);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void HWOperatorConnectsToTheSystemOfThatGenerationAndLink()
        {
            // HWOperator.Communication opens low-level connections without a provider or handle.
            IHWCommunication communication = HWOperator.Communication;
            // The connection reports its generation and, through its LowLevelHandle, leads to the
            // system with that serial and address; after DeleteHWConnection the handle is closed,
            // and looking it up throws KeyNotFoundException.
            HWConnection connection = communication.CreateHWConnection(HWGeneration.SmartHil, 2001, IPAddress.Parse("127.0.0.3"));
            Assert.Equal(HWGeneration.SmartHil, connection.HwGeneration);
            Assert.Equal(6001u, SimulatedHardware.Get(connection.LowLevelHandle).DsNumber);
            communication.DeleteHWConnection(connection);
            Assert.Throws<KeyNotFoundException>(() => SimulatedHardware.Get(connection.LowLevelHandle));

            // The USB system has no IP address, and the overload taking the system object returns
            // a handle other than zero.
            SimulatedSystem usb = SimulatedHardware.Systems.Single(system => system.IpAddress == null);
            Assert.NotEqual(IntPtr.Zero, communication.CreateHWConnection(HWGeneration.RapidPro, 1002, usb).LowLevelHandle);
            // A wrong generation, or a serial that belongs to another address, throws
            // DSErrorCodeException.
            Assert.Throws<DSErrorCodeException>(() => communication.CreateHWConnection(HWGeneration.SmartHil, 1002, usb));
            Assert.Throws<DSErrorCodeException>(() => communication.CreateHWConnection(HWGeneration.RapidPro, 1001, IPAddress.Parse("127.0.0.3")));
        }

        [Fact]
        public void DetachAndHideRaiseTheHandleEvents()
        {
            var events = new List<string>();
            ICommonDeviceHandle usbHandle = provider.CreateDeviceHandle(new UsbInfo(1002), null);
            ICommonDeviceHandle ipHandle = provider.CreateDeviceHandle(new Ipv4Info("127.0.0.3", 2001), null);
            usbHandle.OnSystemInaccessible += (sender, e) => events.Add("inaccessible");
            ipHandle.OnSystemInvisible += (sender, e) => events.Add("invisible");
            SimulatedSystem[] systems = SimulatedHardware.Systems.ToArray();
            // systems[1] is the USB system and systems[2] the SmartHil; detaching raises
            // OnSystemInaccessible on the first handle, and hiding raises OnSystemInvisible on the
            // second, in that order.
            SimulatedHardware.Detach(systems[1]);
            SimulatedHardware.Hide(systems[2]);
            Assert.Equal(new[] { "inaccessible", "invisible" }, events);
            // With one system detached and one hidden, a scan finds only the remaining one.
            Assert.Single(Scan());
        }

        [Fact]
        public void Ipv4InfoConvertsAddressTextBothWays()
        {
            var info = new Ipv4Info("127.0.0.2", 1001);
            // AddressText gives the dotted text back, links with equal address and serial are
            // equal and hash alike, and ToString pads each address part to three digits.
            Assert.Equal("127.0.0.2", info.AddressText);
            Assert.Equal(new Ipv4Info(info.IpAddress, 1001), info);
            Assert.Equal(new Ipv4Info(info.IpAddress, 1001).GetHashCode(), info.GetHashCode());
            Assert.Equal("Ipv4 - IP:127.000.000.002 SN:1001", info.ToString());
            // Text that is not an IPv4 address sets the numeric address to 0 without throwing.
            info.AddressText = "not an address";
            Assert.Equal(0u, info.IpAddress);
            // The serial is part of equality, so the same address with another serial is not
            // equal.
            Assert.NotEqual(new Ipv4Info("127.0.0.2", 1002), new Ipv4Info("127.0.0.2", 1001));
        }

        [Fact]
        public void UsbInfoEqualsBySerialNumber()
        {
            // USB links are equal by serial number alone, and a USB link is not equal to an Ipv4
            // link, even when both have serial 0.
            Assert.Equal(new UsbInfo(1002), new UsbInfo(1002));
            Assert.NotEqual(new UsbInfo(1002), new UsbInfo(1001));
            Assert.False(new UsbInfo(0).Equals(new Ipv4Info()));
            Assert.Equal("USB - SN:1002", new UsbInfo(1002).ToString());
        }
    }
}
