using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// Connection information of a device
    /// </summary>
    /// <remarks>
    /// Represents a hardware connection including connection type and low level handle 
    /// as well as the hardware generation.
    /// </remarks>
    [ComVisible(false)]
    public struct HWConnection
    {
        /// <summary>
        /// The struct only carries this handle; copying the struct copies the pointer, and nothing
        /// here opens or closes it.
        /// </summary>
        private IntPtr lowLevelHandle;
        private HWGeneration hwGeneration;

        /// <summary>
        /// Low level handle of the connection
        /// </summary>
        public IntPtr LowLevelHandle
        {
            get { return this.lowLevelHandle; }
            set { this.lowLevelHandle = value; }
        }

        /// <summary>
        /// Hardware generation (connection type)
        /// </summary>
        public HWGeneration HwGeneration
        {
            get { return this.hwGeneration; }
            set { this.hwGeneration = value; }
        }

        /// <summary>
        /// Initializes an HWConnection with given hardware generation and low level handle
        /// </summary>
        /// <param name="hwGeneration">The hardware generation</param>
        /// <param name="lowLevelHandle">The low level handle of the connection</param>
        public HWConnection(HWGeneration hwGeneration, IntPtr lowLevelHandle)
        {
            // A default HWConnection has IntPtr.Zero and the default generation.
            this.hwGeneration = hwGeneration;
            this.lowLevelHandle = lowLevelHandle;
        }
    }
}
