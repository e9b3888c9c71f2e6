using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// The root of a system's hardware inventory; it stands for the system itself.
    /// </summary>
    [Guid("4AEB09B2-D323-4FC2-B2DA-CC025E88AE79"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IHWTopology)), ComSourceInterfaces(typeof(ComAccess.IHWTopologyEvents))]
    public class HWTopology : HardwareItem, IHWTopology, ComAccess.IHWTopology
    {
        private readonly ICommonDeviceHandle deviceHandle;
        private readonly SimulatedSystem system;

        /// <summary>
        /// Initializes the inventory of the system that the given handle is connected to
        /// </summary>
        /// <param name="deviceHandle">The handle the inventory belongs to</param>
        /// <param name="system">The system</param>
        internal HWTopology(ICommonDeviceHandle deviceHandle, SimulatedSystem system)
            : base(system.Inventory, null)
        {
            this.deviceHandle = deviceHandle;
            this.system = system;
        }

        #region IHWTopology Members

        public bool HasCpu
        {
            get { return this.system.HasCpu; }
        }

        public ICommonDeviceHandle DeviceHandle
        {
            get { return this.deviceHandle; }
        }

        public string DeviceName
        {
            get { return this.system.SystemName; }
        }

        public event EventHandler TopologyChanged;

        /// <summary>
        /// Writes the inventory tree to an XML file.
        /// </summary>
        /// <param name="filename">Name of the file</param>
        public void Save(string filename)
        {
            this.ToXml().Save(filename);
        }

        #endregion

        #region Explicit interface proxy implementation

        string ComAccess.IHWTopology.DeviceName
        {
            get { return this.DeviceName; }
        }

        #endregion

        internal void RaiseTopologyChanged()
        {
            this.TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
