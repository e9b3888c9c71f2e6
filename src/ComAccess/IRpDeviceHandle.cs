/*
 * Extends the common COM device handle with identity strings, a firmware version read, access
 * restriction and hardware locking, processor mode switching, and diagnostic calls. Their dispatch
 * IDs are grouped from 200, 220, 230 and 240.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Constants;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("B3471F2A-C7C9-4fa2-8FE8-D5F7A91A4707")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRpDeviceHandle : ICommonDeviceHandle
    {
        /// <summary>
        /// Redeclared with the base dispatch IDs, because COM interop does not carry inherited
        /// members into a derived interface.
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
        uint DeviceType { get; }

        [DispId(201)]
        uint ProductID { get; }

        [DispId(202)]
        string SystemSerialNumber { get; }

        [DispId(203)]
        string ComSerialNumber { get; }

        [DispId(204)]
        string ReadColdFireFirmwareVersion();

        [DispId(205)]
        string TopologyId { get; }

        // acces
        [DispId(220)]
        RpAccessRestriction GetAccessRestriction();

        /// <summary>
        /// Takes an RpAccessRestriction and returns a bool. None and BasicDevice share the value 0,
        /// so passing either is the same call.
        /// </summary>
        [DispId(221)]
        bool RestrictAccess(RpAccessRestriction level);

        [DispId(222)]
        void LockHwSystem();

        [DispId(223)]
        void UnlockHwSystem();

        // processor mode
        [DispId(230)]
        int ReadProcessorMode();

        /// <summary>
        /// Each Enter method switches the processor mode, and ReadProcessorMode returns the mode as
        /// a raw int.
        /// </summary>
        [DispId(231)]
        void EnterIdleMode();

        [DispId(232)]
        void EnterRunMode();

        [DispId(233)]
        void EnterSleepMode();

        // diagnostics
        [DispId(240)]
        void CollectDiagnosticMessages();

        [DispId(241)]
        void ResetAllModules();
    }
}
