/*
 * Extends the common COM device handle with identity, naming and version values, plus calls that
 * restrict, lift or read access per application ID.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("CC65A965-B13C-4ec3-9BBF-5A622168A30F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHilDeviceHandle : ICommonDeviceHandle
    {
        /// <summary>
        /// COM interop does not carry base interface members into a derived interface. These four
        /// are therefore redeclared with new and the same dispatch IDs, so late-bound clients reach
        /// them on this interface.
        /// </summary>
        [DispId(100)]
        new uint DsNumber { get; }

        [DispId(101)]
        new uint SerialNumber { get; }

        [DispId(102)]
        new string HardwareGeneration { get; }

        [DispId(103)]
        new IDeviceLinkInfo LinkInfo { get; }

        [DispId(200)]
        uint HandleType { get; }

        [DispId(201)]
        uint SystemId { get; }

        [DispId(202)]
        string SystemName { get; }

        [DispId(203)]
        string BoardName { get; }

        [DispId(204)]
        string AliasName { get; }

        [DispId(205)]
        uint DscnHimVersion { get; }

        [DispId(206)]
        uint InterfaceType { get; }

        [DispId(209)]
        void RestrictAccess(uint applicationId, uint accessLevel);

        [DispId(210)]
        void UnRestrictAccess(uint applicationId);

        /// <summary>
        /// Returns the restricted application IDs as a plain array that COM can marshal;
        /// GetRestrictionLevel then reads the level for each ID.
        /// </summary>
        [DispId(211)]
        uint[] RestrictedApplications { get; }
        
        [DispId(212)]
        uint GetRestrictionLevel(uint applicationId);
    }
}
