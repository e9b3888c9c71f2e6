/*
 * Extends the common device handle with identity values, the link's interface type number and
 * per-application access restrictions. Every property reads the system object through HwSystem on
 * each call, so nothing is cached in the handle. Restrictions are kept in the system's
 * AccessLevels map from application id to level: RestrictAccess adds or replaces an entry,
 * UnRestrictAccess removes it, and GetAccessRestrictionInfo hands out a copy. The COM side exposes
 * the same members and, instead of a dictionary, the restricted ids as an array plus a lookup for
 * one id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Device handle of a SmartHil system.
    /// </summary>
    [Guid("B20539DD-82CA-4982-8A4A-385748E98E08"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IHilDeviceHandle)), ComSourceInterfaces(typeof(ComAccess.ICommonDeviceHandleEvents))]
    public class HilDeviceHandle : CommonDeviceHandle, IHilDeviceHandle, ComAccess.IHilDeviceHandle
    {
        /// <summary>
        /// Initializes a handle over an open connection to a SmartHil system
        /// </summary>
        /// <param name="connection">The connection to the system</param>
        /// <param name="linkInfo">The link of the system</param>
        /// <param name="owner">Owner object of the handle</param>
        public HilDeviceHandle(HWConnection connection, IDeviceLinkInfo linkInfo, object owner)
            : base(connection, linkInfo, owner)
        {
        }

        #region IHilDeviceHandle Members

        public uint HandleType
        {
            // Read live from the system on every access, so a change on the system shows on the
            // next read.
            get { return this.HwSystem.HandleType; }
        }

        public uint SystemId
        {
            get { return this.HwSystem.SystemId; }
        }

        public string SystemName
        {
            get { return this.HwSystem.SystemName; }
        }

        public string BoardName
        {
            get { return this.HwSystem.BoardName; }
        }

        public string AliasName
        {
            get { return this.HwSystem.AliasName; }
        }

        public uint DscnHimVersion
        {
            get { return this.HwSystem.DscnHimVersion; }
        }

        /// <summary>
        /// The interface type of the link as InterfaceTypeFilter number
        /// </summary>
        public uint InterfaceType
        {
            // Converts the link's interface type, as DeviceListProvider.InterfaceTypeOf works it
            // out from LinkInfo, to its number.
            get { return (uint)DeviceListProvider.InterfaceTypeOf(this.LinkInfo); }
        }

        /// <summary>
        /// Restricts the access of an application to the given level.
        /// </summary>
        public void RestrictAccess(uint applicationId, uint accessLevel)
        {
            // The indexer adds or overwrites: RestrictAccess(5, 2) followed by RestrictAccess(5,
            // 3) leaves application 5 at level 3.
            this.HwSystem.AccessLevels[applicationId] = accessLevel;
        }

        public void UnRestrictAccess(uint applicationId)
        {
            // An id that is not restricted is simply not found; the result of Remove is ignored,
            // so the call then changes nothing.
            this.HwSystem.AccessLevels.Remove(applicationId);
        }

        /// <summary>
        /// Returns the restriction level of each restricted application.
        /// </summary>
        public IDictionary<uint, uint> GetAccessRestrictionInfo()
        {
            // Returns a copy, so callers cannot change the system's restrictions through it, and
            // later restrictions do not appear in it.
            return new Dictionary<uint, uint>(this.HwSystem.AccessLevels);
        }

        #endregion

        #region Explicit interface proxy implementation

        /// <summary>
        /// The COM interface declares the common members again, so each one is forwarded to the
        /// inherited property.
        /// </summary>
        uint ComAccess.IHilDeviceHandle.DsNumber
        {
            get { return this.DsNumber; }
        }

        uint ComAccess.IHilDeviceHandle.SerialNumber
        {
            get { return this.SerialNumber; }
        }

        string ComAccess.IHilDeviceHandle.HardwareGeneration
        {
            get { return this.HardwareGeneration; }
        }

        ComAccess.IDeviceLinkInfo ComAccess.IHilDeviceHandle.LinkInfo
        {
            get { return (ComAccess.IDeviceLinkInfo)this.LinkInfo; }
        }

        uint ComAccess.IHilDeviceHandle.HandleType
        {
            get { return this.HandleType; }
        }

        uint ComAccess.IHilDeviceHandle.SystemId
        {
            get { return this.SystemId; }
        }

        string ComAccess.IHilDeviceHandle.SystemName
        {
            get { return this.SystemName; }
        }

        string ComAccess.IHilDeviceHandle.BoardName
        {
            get { return this.BoardName; }
        }

        string ComAccess.IHilDeviceHandle.AliasName
        {
            get { return this.AliasName; }
        }

        uint ComAccess.IHilDeviceHandle.DscnHimVersion
        {
            get { return this.DscnHimVersion; }
        }

        uint ComAccess.IHilDeviceHandle.InterfaceType
        {
            get { return this.InterfaceType; }
        }

        void ComAccess.IHilDeviceHandle.RestrictAccess(uint applicationId, uint accessLevel)
        {
            this.RestrictAccess(applicationId, accessLevel);
        }

        void ComAccess.IHilDeviceHandle.UnRestrictAccess(uint applicationId)
        {
            this.UnRestrictAccess(applicationId);
        }

        uint[] ComAccess.IHilDeviceHandle.RestrictedApplications
        {
            // A snapshot of the restricted ids in the order the map enumerates its keys.
            get { return this.HwSystem.AccessLevels.Keys.ToArray(); }
        }

        uint ComAccess.IHilDeviceHandle.GetRestrictionLevel(uint applicationId)
        {
            uint level;
            // TryGetValue leaves level at 0 for an id that is not in the map, so an unrestricted
            // application yields 0, the same as one restricted to level 0.
            this.HwSystem.AccessLevels.TryGetValue(applicationId, out level);
            return level;
        }

        #endregion
    }
}
