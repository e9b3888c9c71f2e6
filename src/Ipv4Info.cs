using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using torneTec.Common.AssemblyLoader;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Class to describe an Ethernet device with TCP/IP protocol stack
    /// </summary>
    /// <remarks>
    /// The IP address and the serial number of the Ethernet device to be found in the network are passed 
    /// to this info object via the constructor.
    /// </remarks>
    [Guid("A95A6821-CC74-48f1-9C37-490FF9959BED"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IIpv4Info))]
    public class Ipv4Info : IDeviceLinkInfo, ComAccess.IIpv4Info
    {
        /// <summary>
        /// Static DeviceListProviderSingleton instance
        /// </summary>
        /// <remarks>
        /// Using this singleton the creation of a device handle always
        /// uses the same dlp. Otherwise the device access could fail
        /// because several dlps want to access the device simultaniously.
        /// </remarks>
        private static IDeviceListProviderSingleton dlpSingleton = AssemblyLoad.CreateObject<IDeviceListProviderSingleton>("torneTec.HostCoreServer.DeviceListProvider.DeviceListProviderSingleton");

        private uint serialNumber;
        private uint ipAddress;

        /// <summary>
        /// Initializes an Ipv4Info with initial zero values
        /// </summary>
        public Ipv4Info()
        {
            this.serialNumber = 0;
            this.ipAddress = 0;
        }

        /// <summary>
        /// Initializes an Ipv4Info with given IP address and serial number
        /// </summary>
        /// <param name="ipAddress">The IP address of the device</param>
        /// <param name="serialNumber">The serial number of the device</param>
        public Ipv4Info(uint ipAddress, uint serialNumber)
        {
            this.serialNumber = serialNumber;
            this.ipAddress = ipAddress;
        }

        /// <summary>
        /// Initializes an Ipv4Info with given IP address and serial number
        /// </summary>
        /// <param name="ipAddress">The IP address of the device in IP format</param>
        /// <param name="serialNumber">The serial number of the device</param>
        public Ipv4Info(string ipAddress, uint serialNumber)
        {
            this.serialNumber = serialNumber;
            this.AddressText = ipAddress;
        }

        /// <summary>
        /// The IP address of the device
        /// </summary>
        public uint IpAddress
        {
            get { return this.ipAddress; }
            set { this.ipAddress = value; }
        }

        /// <summary>
        /// The serial number of the device
        /// </summary>
        public uint SerialNumber
        {
            get { return this.serialNumber; }
            set { this.serialNumber = value; }
        }

        /// <summary>
        /// The IP address of the device as a string (format "xxx.xxx.xxx.xxx")
        /// </summary>
        public string AddressText
        {
            get
            {
                // This turns the stored uint back into text. It round-trips with the AddressText
                // setter because both use the same byte order.
                return new IPAddress(this.ipAddress).ToString();
            }
            set
            {
                IPAddress ipAddress;
                // Text that cannot be parsed does not throw; it sets the address to 0.
                if (IPAddress.TryParse(value, out ipAddress))
                {
                    // The four address bytes are read back with BitConverter in machine byte
                    // order, so the first octet sits in the lowest byte on little-endian hosts.
                    this.ipAddress = BitConverter.ToUInt32(ipAddress.GetAddressBytes(), 0);
                }
                else
                {
                    this.ipAddress = 0;
                }
            }
        }

        /// <summary>
        /// Provides a formatted output including the connection type string and
        /// the device address.
        /// </summary>
        /// <returns>A string with the device address and the serial number.</returns>
        public override string ToString()
        {
            // ToString uses the padded three-digit form, not AddressText.
            return string.Format("{0} - IP:{1} SN:{2}", this.TypeName, this.GenerateAddressString(this.IpAddress), this.SerialNumber.ToString());
        }

        /// <summary>
        /// Generates a string from the given device related information.
        /// </summary>
        private string GenerateAddressString(uint address)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte addr in BitConverter.GetBytes(address))
                sb.AppendFormat("{0:D3}.", addr);

            // This drops the trailing dot; for a uint the builder is never empty.
            if (sb.Length > 0)
                return sb.ToString(0, sb.Length - 1);
            return "";
        }

        #region IDeviceLinkInfo Members

        /// <summary>
        /// Connection type
        /// </summary>
        public string TypeName
        {
            get { return "Ipv4"; }
        }

        /// <summary>
        /// Creates a handle to the device.
        /// </summary>
        /// <returns>A handle instance to the device</returns>
        /// <remarks>
        /// For the creation of device handles again the DeviceListProviderSingleton is used.
        /// </remarks>
        [Obsolete("This method is not supported anymore. Please use 'ICommonDeviceHandle CreateDeviceHandle(object)'.")]
        public ICommonDeviceHandle CreateDeviceHandle()
        {
            // Handle creation goes through the shared singleton so that only one device list
            // provider accesses the device.
            return dlpSingleton.Instance.CreateDeviceHandle(this, null);
        }
        /// <summary>
        /// Creates a handle to the device.
        /// </summary>
        /// <param name="owner">Owner object of the handle</param>
        /// <returns>A handle instance to the device</returns>
        /// <remarks>
        /// For the creation of device handles again the DeviceListProviderSingleton is used.
        /// </remarks>
        public ICommonDeviceHandle CreateDeviceHandle(object owner)
        {
            return dlpSingleton.Instance.CreateDeviceHandle(this, owner);
        }

        #endregion

        #region Overridded System.Object methods

        /// <summary>
        /// Overrides the System.Object.Equals().
        /// Compares two Ipv4Info instances and evaluates if they are equal.
        /// The instances are compared by comparing their member variables.
        /// </summary>
        /// <param name="obj">object that should be compared with this instance</param>
        /// <returns>TRUE if the two instances are equal, FALSE otherwise</returns>
        public override bool Equals(object obj)
        {
            Ipv4Info otherInfo = obj as Ipv4Info;
            if (otherInfo == null)
                return false;
            // Equality depends on the type, the address and the serial number; GetHashCode uses
            // the same two numbers.
            return this.TypeName.Equals(otherInfo.TypeName) && this.ipAddress.Equals(otherInfo.ipAddress)
                && otherInfo.SerialNumber == this.SerialNumber;
        }

        /// <summary>
        /// Overrides the System.Object.GetHashCode().
        /// Method to handwrite for correct functionallity of Dictionary Keys
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The address and serial number are combined with XOR, so the hash stays consistent
            // with Equals.
            return ipAddress.GetHashCode() ^ serialNumber.GetHashCode();
        }

        #endregion Overridded System.Object methods

        #region Explicit interface proxy implementation

        string ComAccess.IDeviceLinkInfo.TypeName
        {
            get { return this.TypeName; }
        }

        object ComAccess.IDeviceLinkInfo.CreateDeviceHandle()
        {
            return this.CreateDeviceHandle(null);
        }

        string ComAccess.IIpv4Info.TypeName
        {
            get { return this.TypeName; }
        }
        uint ComAccess.IIpv4Info.IpAddress
        {
            get { return this.ipAddress; }
            // The COM setters write the fields directly, bypassing text parsing.
            set { this.ipAddress = value; }
        }
        uint ComAccess.IIpv4Info.SerialNumber
        {
            get { return this.SerialNumber; }
            set { this.serialNumber = value; }
        }

        string ComAccess.IIpv4Info.AddressText
        {
            get { return this.AddressText; }
            set { this.AddressText = value; }
        }

        object ComAccess.IIpv4Info.CreateDeviceHandle()
        {
            return this.CreateDeviceHandle(null);
        }

        #endregion Explicit interface proxy implementation
    }
}
