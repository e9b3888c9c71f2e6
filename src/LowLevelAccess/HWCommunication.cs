using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;

namespace torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess
{
    /// <summary>
    /// Creates and deletes HWConnection objects through the hardware driver
    /// </summary>
    [ComVisible(false)]
    public class HWCommunication : IHWCommunication
    {
        /// <summary>
        /// Creates an Ethernet-based HWConnection object
        /// </summary>
        /// <param name="hwGeneration">HW generation</param>
        /// <param name="serialNumber">Serial number of desired HW</param>
        /// <param name="ipAddress">IP address of desired HW</param>
        /// <returns>Ethernet HWConnection object</returns>
        public HWConnection CreateHWConnection(HWGeneration hwGeneration, uint serialNumber, IPAddress ipAddress)
        {
            return Open(hwGeneration, serialNumber, system => ipAddress.ToString() == system.IpAddress);
        }

        /// <summary>
        /// Creates a USB-based HWConnection object
        /// </summary>
        /// <param name="hwGeneration">HW generation</param>
        /// <param name="serialNumber">Serial number of desired HW</param>
        /// <param name="ioPort">IO port number of desired HW</param>
        /// <returns>USB-based HWConnection object</returns>
        public HWConnection CreateHWConnection(HWGeneration hwGeneration, uint serialNumber, IIOPort ioPort)
        {
            return Open(hwGeneration, serialNumber, system => system.IpAddress == null && system.PortNumber == ioPort.PortNumber);
        }

        /// <summary>
        /// Deletes HWConnection object
        /// </summary>
        /// <param name="hwHandle">HWConnection object to be deleted</param>
        public void DeleteHWConnection(HWConnection hwHandle)
        {
            SimulatedHardware.Close(hwHandle.LowLevelHandle);
        }

        /// <summary>
        /// Opens a connection to the attached system of the given generation and serial number at the given link.
        /// </summary>
        private static HWConnection Open(HWGeneration hwGeneration, uint serialNumber, Func<SimulatedSystem, bool> atLink)
        {
            SimulatedSystem system = SimulatedHardware.Systems.FirstOrDefault(s => s.Generation == hwGeneration && s.SerialNumber == serialNumber && atLink(s));
            if (system == null)
                throw new DSErrorCodeException(string.Format("No {0} system with serial number {1} is attached at this link.", hwGeneration, serialNumber));
            return new HWConnection(hwGeneration, SimulatedHardware.Open(system));
        }
    }
}
