using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using torneTec.Common.AssemblyLoader;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Representation of an USB device.
    /// </summary>
    [Guid("062B6C25-DEA0-4c47-925A-8ABC6D784C78"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IUsbInfo))]
    public class UsbInfo : IDeviceLinkInfo, ComAccess.IUsbInfo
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

        /// <summary>
        /// A parameterless UsbInfo has serial number 0 until it is set.
        /// </summary>
        private uint serialNumber;

        /// <summary>
        /// Initializes an UsbInfo
        /// </summary>
        public UsbInfo() { }

        /// <summary>
        /// Initializes an UsbInfo with given serial number
        /// </summary>
        public UsbInfo(uint serialNumber)
        {
            this.serialNumber = serialNumber;
        }

        /// <summary>
        /// Represents the serial number.
        /// The serial number identifies a board on login.
        /// </summary>
        public uint SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }


        /// <summary>
        /// Provides a formatted output including the connection type string and
        /// the device address.
        /// </summary>
        /// <returns>A string with the device address and the serial number.</returns>
        public override string ToString()
        {
            return string.Format("{0} - SN:{1}", this.TypeName, this.SerialNumber.ToString());
        }

        #region IDeviceLinkInfo Members

        /// <summary>
        /// Connection type which is "USB" for this implementation
        /// </summary>
        public string TypeName
        {
            get { return "USB"; }
        }

        /// <summary>
        /// Creates a handle to the device
        /// </summary>
        /// <returns>A handle instance to the device</returns>
        [Obsolete("This method is not supported anymore. Please use 'ICommonDeviceHandle CreateDeviceHandle(object)'.")]
        public ICommonDeviceHandle CreateDeviceHandle()
        {
            return dlpSingleton.Instance.CreateDeviceHandle(this, null);
        }

        /// <summary>
        /// Creates a handle to the device
        /// </summary>
        /// <param name="owner">Owner object of the handle</param>
        /// <returns>A handle instance to the device</returns>
        public ICommonDeviceHandle CreateDeviceHandle(object owner)
        {
            // The shared singleton provider creates the handle, so access to the device is not
            // split across providers.
            return dlpSingleton.Instance.CreateDeviceHandle(this, owner);
        }

        #endregion

        #region Overridded System.Object methods

        /// <summary>
        /// Overrides the System.Object.Equals().
        /// Compares two UsbInfo instances and evaluates if they are equal.
        /// The instances are compared by comparing their member variables.
        /// </summary>
        /// <param name="obj">object that should be compared with this instance</param>
        /// <returns>TRUE if the two instances are equal, FALSE otherwise</returns>
        public override bool Equals(object obj)
        {
            UsbInfo otherInfo = obj as UsbInfo;
            if (otherInfo == null)
                return false;
            // The type name is constant, so this only differs for derived types that override it.
            if (!this.TypeName.Equals(otherInfo.TypeName))
                return false;
            return this.SerialNumber.Equals(otherInfo.SerialNumber);
        }

        /// <summary>
        /// Overrides the System.Object.GetHashCode().
        /// Method to handwrite for correct functionality of Dictionary Keys.
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The serial number alone is hashed, which matches Equals.
            return serialNumber.GetHashCode();
        }

        #endregion Overridded System.Object methods

        #region Explicit interface proxy implementation

        string ComAccess.IDeviceLinkInfo.TypeName
        {
            get { return this.TypeName; }
        }

        object ComAccess.IDeviceLinkInfo.CreateDeviceHandle()
        {
            // COM callers cannot pass an owner, so the handle is created with a null owner.
            return this.CreateDeviceHandle(null);
        }

        string ComAccess.IUsbInfo.TypeName
        {
            get { return this.TypeName; }
        }

        uint ComAccess.IUsbInfo.SerialNumber
        {
            get { return SerialNumber; }
            set { SerialNumber = value; }
        }

        object ComAccess.IUsbInfo.CreateDeviceHandle()
        {
            return this.CreateDeviceHandle(null);
        }


        #endregion Explicit interface proxy implementation


    }
}
