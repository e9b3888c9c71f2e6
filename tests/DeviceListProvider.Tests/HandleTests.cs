using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.HostCoreServer.DeviceListProvider.Constants;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using Xunit;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider.Tests
{
    /// <summary>
    /// xUnit creates one instance per fact, so the fields and the events list start anew each time.
    /// </summary>
    public class HandleTests : IDisposable
    {
        /// <summary>
        /// CreateInstance gives a new provider on each call, so this instance does not share a
        /// provider with other facts.
        /// </summary>
        private readonly IDeviceListProvider provider = DeviceListProviderFactory.CreateInstance();
        private readonly SimulatedSystem[] systems;
        private readonly IRpDeviceHandle rapidPro;
        private readonly IHilDeviceHandle smartHil;
        /// <summary>
        /// Collects event names in the order they are raised; several facts compare the whole
        /// sequence.
        /// </summary>
        private readonly List<string> events = new List<string>();

        public HandleTests()
        {
            // Load replaces the static list with new objects from the file, so the systems array
            // and the handles below see the file's values.
            SimulatedHardware.Load(Path.Combine(AppContext.BaseDirectory, "devices.xml"));
            // Systems leaves out hidden systems and returns a copy; index 0 is the system behind
            // the RapidPro handle, which the inventory facts edit directly.
            systems = SimulatedHardware.Systems.ToArray();
            // CreateDeviceHandle returns the common handle type, and the cast picks the RapidPro
            // interface.
            rapidPro = (IRpDeviceHandle)provider.CreateDeviceHandle(new Ipv4Info("127.0.0.2", 1001), null);
            smartHil = (IHilDeviceHandle)provider.CreateDeviceHandle(new Ipv4Info("127.0.0.3", 2001), null);
        }

        public void Dispose()
        {
            // Releases the handles the constructor opened, so the next fact starts with none.
            rapidPro.Dispose();
            smartHil.Dispose();
        }

        [Fact]
        public void InventoryIsTheSystemsItemTree()
        {
            // The inventory root is an IHWTopology built from the system's item tree; it carries
            // the system's name and CPU flag as well as its own item name and type.
            var root = (IHWTopology)rapidPro.Inventory;
            Assert.Equal(("RapidPro-Lab", true, "System 1", ItemTypes.RapidPro.System), (root.DeviceName, root.HasCpu, root.Name, root.Type));
            Assert.Same(rapidPro, root.DeviceHandle);
            // The expected tree has one rack, whose first child is the power supply in slot 1; it
            // sits two levels below the root, as Parent.Parent shows, and reports layer 2.
            IHardwareItem rack = Assert.Single(root.Children);
            IHardwareItem supply = rack.Children.First();
            Assert.Equal((2u, "1", ItemTypes.RapidPro.PS), (supply.Layer, supply.Slot, supply.Type));
            Assert.Same(root, supply.Parent.Parent);
            // The last rack child has UpdateRequired set in the file; the write fact below clears
            // it.
            Assert.True(rack.Children.Last().UpdateRequired);
        }

        [Fact]
        public void ReadConfigurationReportsRenamedAddedAndRemovedItems()
        {
            var root = (IHWTopology)rapidPro.Inventory;
            IHardwareItem rack = root.Children.Single();
            IHardwareItem supply = rack.Children.First();
            ChildrenModifiedEventArgs modified = null;
            // Reading an unchanged tree raises no event, so the events list stays empty.
            root.TopologyChanged += (sender, e) => events.Add("topology");
            supply.NameChanged += (sender, e) => events.Add("name");
            rack.ChildrenModified += (sender, e) => modified = e;
            root.ReadConfiguration();
            Assert.Empty(events);

            // The fact edits the system object behind the handle: it renames the first rack item,
            // removes the second and adds a board, as if the hardware had changed.
            SimulatedItem systemRack = systems[0].Inventory.Children[0];
            systemRack.Children[0].Name = "Power supply 2";
            systemRack.Children.RemoveAt(1);
            systemRack.Children.Add(new SimulatedItem { Name = "Board", Type = ItemTypes.RapidPro.Board });
            // The second read reports the rename on the existing item object before the topology
            // change on the root, and the rack's ChildrenModified carries the removed and the
            // added items.
            root.ReadConfiguration();
            Assert.Equal(new[] { "name", "topology" }, events);
            Assert.Equal("Power supply 2", supply.Name);
            Assert.Equal("Signal conditioning", Assert.Single(modified.RemovedChildren).Name);
            // The new item gets the rack as parent, while the old supply object is kept and
            // renamed rather than replaced.
            Assert.Same(rack, Assert.Single(modified.NewChildren).Parent);
            Assert.Equal(new[] { "Power supply 2", "Board" }, rack.Children.Select(item => item.Name));
        }

        [Fact]
        public void WriteConfigurationClearsUpdateRequiredAndSaveWritesTheTree()
        {
            string file = Path.GetTempFileName();
            IHWTopology root = (IHWTopology)rapidPro.Inventory;
            // WriteConfiguration clears UpdateRequired on both the handle's item and the system's
            // item at the same place.
            root.WriteConfiguration();
            Assert.False(root.Children.Single().Children.Last().UpdateRequired);
            Assert.False(systems[0].Inventory.Children[0].Children[1].UpdateRequired);

            // Save writes the tree as XML with Name attributes and nested Item elements; the temp
            // file is deleted before the asserts, so a failing assert leaves no file behind.
            root.Save(file);
            XElement saved = XElement.Load(file);
            File.Delete(file);
            Assert.Equal("System 1", (string)saved.Attribute("Name"));
            Assert.Equal(new[] { "Power supply", "Signal conditioning" },
                saved.Element("Item").Elements("Item").Select(item => (string)item.Attribute("Name")));
        }

        [Fact]
        public void ProcessorModesChangeAndRaiseTheEvent()
        {
            // The handler reads the mode back inside the event, so each entry is the mode after
            // the change.
            rapidPro.OnProcessorModeChanged += (sender, e) => events.Add(rapidPro.ReadProcessorMode().ToString());
            rapidPro.EnterRunMode();
            rapidPro.EnterSleepMode();
            ((ComAccess.IRpDeviceHandle)rapidPro).EnterIdleMode();
            // Run, sleep and idle give three different modes, with one event each.
            Assert.Equal(3, events.Distinct().Count());
            // Entering run mode again raises a fourth event with the same mode as the first, which
            // is read this time through the COM interface.
            rapidPro.EnterRunMode();
            Assert.Equal(events[0], ((ComAccess.IRpDeviceHandle)rapidPro).ReadProcessorMode().ToString());
            Assert.Equal(4, events.Count);
        }

        [Fact]
        public void RestrictionIsRefusedWhileLockedAndGrantedAfterUnlock()
        {
            // While the system is locked, RestrictAccess returns false and leaves the restriction
            // at None; after unlock the same call succeeds.
            rapidPro.LockHwSystem();
            Assert.False(rapidPro.RestrictAccess(RpAccessRestriction.Exclusive));
            Assert.Equal(RpAccessRestriction.None, rapidPro.GetAccessRestriction());
            rapidPro.UnlockHwSystem();
            Assert.True(rapidPro.RestrictAccess(RpAccessRestriction.Exclusive));
            Assert.Equal(RpAccessRestriction.Exclusive, ((ComAccess.IRpDeviceHandle)rapidPro).GetAccessRestriction());
        }

        [Fact]
        public void CollectedDiagnosesAndMessagesArriveUntilReset()
        {
            var diagnoses = new List<RpDiagnosisEventArgs>();
            var messages = new List<RpMessageEventArgs>();
            rapidPro.OnDiagnosisReceived += (sender, e) => diagnoses.Add(e);
            rapidPro.OnMessageReceived += (sender, e) => messages.Add(e);
            // Collecting raises one event per stored diagnosis and message, and for this system
            // one of each is expected.
            rapidPro.CollectDiagnosticMessages();
            RpDiagnosisEventArgs diagnosis = Assert.Single(diagnoses);
            // The identification is the space-separated number list of the Diagnosis element, here
            // 1 and 2.
            Assert.Equal(new uint[] { 1, 2 }, diagnosis.GetMessageIdentification());
            // RpMessageData compares by its five numbers: error number 16, codes 2 and 1, and
            // timestamp 0 and 100.
            Assert.Equal(new RpMessageData(16, 2, 1, 0, 100, null), diagnosis.MessageValues);
            RpMessageEventArgs message = Assert.Single(messages);
            Assert.Equal((RpMessageType.Warning, "Supply voltage low", 32u), (message.MessageType, message.MessageText, message.MessageValues.ErrorNumber));

            // A second collection delivers the diagnosis again but not the message, so a message
            // arrives once while a diagnosis stays until it is reset.
            rapidPro.CollectDiagnosticMessages();
            Assert.Equal(2, diagnoses.Count);
            Assert.Single(messages);
            // Resetting with data that differs only in the low timestamp (101) removes nothing;
            // resetting with the diagnosis's own values removes it, so the third collection raises
            // no event.
            rapidPro.ResetModuleWithDiagnosis(new RpMessageData(16, 2, 1, 0, 101, null));
            rapidPro.ResetModuleWithDiagnosis(diagnosis.MessageValues);
            rapidPro.CollectDiagnosticMessages();
            Assert.Equal(2, diagnoses.Count);

            // After ResetAllModules, collecting on the USB handle through the COM interface raises
            // no diagnosis event.
            var usb = (IRpDeviceHandle)provider.CreateDeviceHandle(new UsbInfo(1002), null);
            usb.ResetAllModules();
            usb.OnDiagnosisReceived += (sender, e) => diagnoses.Add(e);
            ((ComAccess.IRpDeviceHandle)usb).CollectDiagnosticMessages();
            Assert.Equal(2, diagnoses.Count);
        }

        [Fact]
        public void SmartHilRestrictionsArePerApplicationAndSeenThroughCom()
        {
            var com = (ComAccess.IHilDeviceHandle)smartHil;
            // Restrictions are kept as a level per application id, and calls through the native
            // and the COM interface land in the same table.
            smartHil.RestrictAccess(20, 3);
            com.RestrictAccess(10, 2);
            Assert.Equal(new Dictionary<uint, uint> { { 10, 2 }, { 20, 3 } }, smartHil.GetAccessRestrictionInfo());
            smartHil.UnRestrictAccess(10);
            // After the restriction of application 10 is lifted, only 20 is listed, and an
            // application without a restriction reports level 0.
            Assert.Equal(new uint[] { 20 }, com.RestrictedApplications);
            Assert.Equal(3u, com.GetRestrictionLevel(20));
            Assert.Equal(0u, com.GetRestrictionLevel(10));
        }

        [Fact]
        public void HandlesReadTheirValuesFromTheSystem()
        {
            // Each value comes from the system's attributes in devices.xml;
            // ReadColdFireFirmwareVersion returns its FirmwareVersion text.
            Assert.Equal((3u, 17u, "RP-1001", "COM-1001", "2.4.1", "TOPO-1001"),
                (rapidPro.DeviceType, rapidPro.ProductID, rapidPro.SystemSerialNumber, rapidPro.ComSerialNumber, rapidPro.ReadColdFireFirmwareVersion(), rapidPro.TopologyId));
            Assert.Equal((2u, 42u, "SmartHil-Lab", "CAN-Board", "Hil1", 7u, (uint)InterfaceTypeFilter.Ethernet),
                (smartHil.HandleType, smartHil.SystemId, smartHil.SystemName, smartHil.BoardName, smartHil.AliasName, smartHil.DscnHimVersion, smartHil.InterfaceType));
            var com = (ComAccess.IHilDeviceHandle)smartHil;
            // Through COM the generation comes back as the enum's name, and LinkInfo names the
            // link type.
            Assert.Equal(("SmartHil", 6001u, "Ipv4"), (com.HardwareGeneration, com.DsNumber, com.LinkInfo.TypeName));
        }
    }
}
