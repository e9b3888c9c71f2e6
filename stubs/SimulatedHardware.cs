// Stand-in for the hardware and its driver, which are not to be had here: the attached systems
// are read at first use from an XML file (devices.xml beside this assembly, or the file that the
// environment variable SIMULATED_DEVICES names). Systems can be attached, detached and hidden
// while the program runs, and a connection handle leads to the system it was opened for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.HostCoreServer.DeviceListProvider.Constants;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;

namespace torneTec.HostCoreServer.DeviceListProvider.Simulation
{
    /// <summary>
    /// The simulated driver: attached systems and open connections.
    /// </summary>
    public static class SimulatedHardware
    {
        private static List<SimulatedSystem> systems;
        private static readonly Dictionary<IntPtr, SimulatedSystem> connections = new Dictionary<IntPtr, SimulatedSystem>();
        private static int lastHandle;

        /// <summary>
        /// Raised when a system is attached (plugged in).
        /// </summary>
        public static event EventHandler SystemAttached;

        /// <summary>
        /// The attached systems that can be reached.
        /// </summary>
        public static IEnumerable<SimulatedSystem> Systems
        {
            get { return Attached.Where(system => !system.Hidden).ToArray(); }
        }

        private static List<SimulatedSystem> Attached
        {
            get
            {
                if (systems == null)
                    Load(Environment.GetEnvironmentVariable("SIMULATED_DEVICES") ?? Path.Combine(AppContext.BaseDirectory, "devices.xml"));
                return systems;
            }
        }

        /// <summary>
        /// Replaces the attached systems with those of the given file.
        /// </summary>
        public static void Load(string fileName)
        {
            systems = XDocument.Load(fileName).Root.Elements("System").Select(element => new SimulatedSystem(element)).ToList();
        }

        /// <summary>
        /// Attaches a system (plug in).
        /// </summary>
        public static void Attach(SimulatedSystem system)
        {
            Attached.Add(system);
            SystemAttached?.Invoke(system, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches a system (unplug).
        /// </summary>
        public static void Detach(SimulatedSystem system)
        {
            Attached.Remove(system);
            system.RaiseDetached();
        }

        /// <summary>
        /// Makes a system unreachable (cable pulled).
        /// </summary>
        public static void Hide(SimulatedSystem system)
        {
            system.Hidden = true;
            system.RaiseHidden();
        }

        /// <summary>
        /// Opens a connection to an attached system and returns its handle.
        /// </summary>
        public static IntPtr Open(SimulatedSystem system)
        {
            IntPtr handle = new IntPtr(++lastHandle);
            connections.Add(handle, system);
            return handle;
        }

        /// <summary>
        /// The system that an open connection leads to.
        /// </summary>
        public static SimulatedSystem Get(IntPtr handle)
        {
            return connections[handle];
        }

        /// <summary>
        /// Closes a connection.
        /// </summary>
        public static void Close(IntPtr handle)
        {
            connections.Remove(handle);
        }
    }

    /// <summary>
    /// One simulated system with the state that the library reads and writes.
    /// </summary>
    public class SimulatedSystem : IIOPort
    {
        public HWGeneration Generation;
        /// <summary>Address text of an Ethernet system; null for a USB system.</summary>
        public string IpAddress;
        public uint PortNumber { get; set; }
        public uint SerialNumber, DsNumber;
        public string SystemName, BoardName, AliasName;
        public bool HasCpu;
        public uint DeviceType, ProductID;
        public string SystemSerialNumber, ComSerialNumber, FirmwareVersion, TopologyId;
        public uint HandleType, SystemId, DscnHimVersion;
        public SimulatedItem Inventory = new SimulatedItem();
        public int ProcessorMode;
        public RpAccessRestriction AccessRestriction;
        public bool Locked, Hidden;
        public Dictionary<uint, uint> AccessLevels = new Dictionary<uint, uint>();
        public List<RpDiagnosisEventArgs> Diagnoses = new List<RpDiagnosisEventArgs>();
        public List<RpMessageEventArgs> Messages = new List<RpMessageEventArgs>();

        public event EventHandler Detached;
        public event EventHandler HiddenChanged;

        public SimulatedSystem() { }

        /// <summary>
        /// Reads a system from its XML element.
        /// </summary>
        public SimulatedSystem(XElement element)
        {
            Generation = (HWGeneration)Enum.Parse(typeof(HWGeneration), (string)element.Attribute("Generation"));
            IpAddress = (string)element.Attribute("IpAddress");
            PortNumber = (uint?)element.Attribute("PortNumber") ?? 0;
            SerialNumber = (uint?)element.Attribute("SerialNumber") ?? 0;
            DsNumber = (uint?)element.Attribute("DsNumber") ?? 0;
            SystemName = (string)element.Attribute("SystemName");
            BoardName = (string)element.Attribute("BoardName");
            AliasName = (string)element.Attribute("AliasName");
            HasCpu = (bool?)element.Attribute("HasCpu") ?? false;
            DeviceType = (uint?)element.Attribute("DeviceType") ?? 0;
            ProductID = (uint?)element.Attribute("ProductID") ?? 0;
            SystemSerialNumber = (string)element.Attribute("SystemSerialNumber");
            ComSerialNumber = (string)element.Attribute("ComSerialNumber");
            FirmwareVersion = (string)element.Attribute("FirmwareVersion");
            TopologyId = (string)element.Attribute("TopologyId");
            HandleType = (uint?)element.Attribute("HandleType") ?? 0;
            SystemId = (uint?)element.Attribute("SystemId") ?? 0;
            DscnHimVersion = (uint?)element.Attribute("DscnHimVersion") ?? 0;
            Inventory = new SimulatedItem(element.Element("Item"));
            foreach (XElement access in element.Elements("Access"))
                AccessLevels[(uint)access.Attribute("Application")] = (uint)access.Attribute("Level");
            foreach (XElement diagnosis in element.Elements("Diagnosis"))
                Diagnoses.Add(new RpDiagnosisEventArgs(((string)diagnosis.Attribute("Identification")).Split(' ').Select(uint.Parse).ToArray(), ReadMessageData(diagnosis)));
            foreach (XElement message in element.Elements("Message"))
                Messages.Add(new RpMessageEventArgs((RpMessageType)Enum.Parse(typeof(RpMessageType), (string)message.Attribute("Type")), (string)message.Attribute("Text"), ReadMessageData(message)));
        }

        private static RpMessageData ReadMessageData(XElement element)
        {
            return new RpMessageData((uint)element.Attribute("ErrorNumber"), (uint)element.Attribute("ErrorCodeHigh"), (uint)element.Attribute("ErrorCodeLow"),
                (uint)element.Attribute("TimestampHigh"), (uint)element.Attribute("TimestampLow"), null);
        }

        internal void RaiseDetached()
        {
            Detached?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseHidden()
        {
            HiddenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// One item of a simulated system's hardware tree.
    /// </summary>
    public class SimulatedItem
    {
        public string Name, Type, Slot;
        public uint DSNumber;
        public bool UpdateRequired;
        public List<SimulatedItem> Children = new List<SimulatedItem>();

        public SimulatedItem() { }

        /// <summary>
        /// Reads an item and its children from its XML element.
        /// </summary>
        public SimulatedItem(XElement element)
        {
            Name = (string)element.Attribute("Name");
            Type = (string)element.Attribute("Type");
            Slot = (string)element.Attribute("Slot");
            DSNumber = (uint?)element.Attribute("DSNumber") ?? 0;
            UpdateRequired = (bool?)element.Attribute("UpdateRequired") ?? false;
            Children = element.Elements("Item").Select(child => new SimulatedItem(child)).ToList();
        }
    }
}
