/*
 * Declares the COM-visible delegates for diagnosis and message events, and the managed, disposable
 * Rp handle. The handle has identity values, access restriction, processor mode and diagnostic
 * calls, and three events.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Constants;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    [ComVisible(true)]
    public delegate void RpDiagnosisEventHandler(
        object sender,
        RpDiagnosisEventArgs e);

    [ComVisible(true)]
    public delegate void RpMessageEventHandler(
        object sender,
        RpMessageEventArgs e);

    [ComVisible(false)]
    public interface IRpDeviceHandle : ICommonDeviceHandle, IDisposable
    {
        uint DeviceType { get; }
        uint ProductID { get; }
        string SystemSerialNumber { get; }
        string ComSerialNumber { get; }

        string ReadColdFireFirmwareVersion();
        string TopologyId { get; }

        // access
        RpAccessRestriction GetAccessRestriction();
        /// <summary>
        /// None and BasicDevice share the value 0, so passing either is the same call.
        /// </summary>
        bool RestrictAccess(RpAccessRestriction level);
        void LockHwSystem();
        void UnlockHwSystem();

        // processor mode
        int ReadProcessorMode();
        void EnterIdleMode();
        void EnterRunMode();
        void EnterSleepMode();
 
        // diagnosis
        void CollectDiagnosticMessages();
        /// <summary>
        /// Unlike the COM interface, this adds a per-module reset that takes RpMessageData, the
        /// type that diagnosis events carry.
        /// </summary>
        void ResetModuleWithDiagnosis(
            RpMessageData diagnosisMessagedata);
        void ResetAllModules();

        event RpDiagnosisEventHandler OnDiagnosisReceived;
        event RpMessageEventHandler OnMessageReceived;
        event EventHandler OnProcessorModeChanged;
    }
}
