using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Common part of the device handles of all hardware generations.
    /// </summary>
    /// <remarks>
    /// A handle holds an open connection to its system until it is disposed.
    /// </remarks>
    [ComVisible(false)]
    public abstract class CommonDeviceHandle : ICommonDeviceHandle, ComAccess.ICommonDeviceHandle
    {
        private readonly HWConnection connection;
        private readonly IDeviceLinkInfo linkInfo;
        private readonly object owner;
        private readonly SimulatedSystem system;
        private readonly HWTopology inventory;

        /// <summary>
        /// Initializes a handle over an open connection
        /// </summary>
        /// <param name="connection">The connection to the system</param>
        /// <param name="linkInfo">The link of the system</param>
        /// <param name="owner">Owner object of the handle</param>
        protected CommonDeviceHandle(HWConnection connection, IDeviceLinkInfo linkInfo, object owner)
        {
            this.connection = connection;
            this.linkInfo = linkInfo;
            this.owner = owner;
            this.system = SimulatedHardware.Get(connection.LowLevelHandle);
            this.system.Detached += this.SystemDetached;
            this.system.HiddenChanged += this.SystemHidden;
            this.inventory = new HWTopology(this, this.system);
        }

        /// <summary>
        /// The system the handle is connected to
        /// </summary>
        protected SimulatedSystem HwSystem
        {
            get { return this.system; }
        }

        #region ICommonDeviceHandle Members

        public uint DsNumber
        {
            get { return this.system.DsNumber; }
        }

        public uint SerialNumber
        {
            get { return this.system.SerialNumber; }
        }

        public string HardwareGeneration
        {
            get { return this.connection.HwGeneration.ToString(); }
        }

        public IHardwareItem Inventory
        {
            get { return this.inventory; }
        }

        public IDeviceLinkInfo LinkInfo
        {
            get { return this.linkInfo; }
        }

        public object Owner
        {
            get { return this.owner; }
        }

        public event EventHandler OnSystemInaccessible;

        public event EventHandler OnSystemInvisible;

        /// <summary>
        /// Closes the connection to the system.
        /// </summary>
        public void Dispose()
        {
            this.system.Detached -= this.SystemDetached;
            this.system.HiddenChanged -= this.SystemHidden;
            HWOperator.Communication.DeleteHWConnection(this.connection);
            this.Disposed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Raised when the handle has been disposed.
        /// </summary>
        internal event EventHandler Disposed;

        #region Explicit interface proxy implementation

        uint ComAccess.ICommonDeviceHandle.DsNumber
        {
            get { return this.DsNumber; }
        }

        uint ComAccess.ICommonDeviceHandle.SerialNumber
        {
            get { return this.SerialNumber; }
        }

        string ComAccess.ICommonDeviceHandle.HardwareGeneration
        {
            get { return this.HardwareGeneration; }
        }

        ComAccess.IDeviceLinkInfo ComAccess.ICommonDeviceHandle.LinkInfo
        {
            get { return (ComAccess.IDeviceLinkInfo)this.LinkInfo; }
        }

        ComAccess.IHardwareItem ComAccess.ICommonDeviceHandle.Inventory
        {
            get { return this.inventory; }
        }

        #endregion

        private void SystemDetached(object sender, EventArgs e)
        {
            this.OnSystemInaccessible?.Invoke(this, EventArgs.Empty);
        }

        private void SystemHidden(object sender, EventArgs e)
        {
            this.OnSystemInvisible?.Invoke(this, EventArgs.Empty);
        }
    }
}
