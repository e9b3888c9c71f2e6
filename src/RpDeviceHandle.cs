/*
 * Extends the common device handle with processor mode control, an access restriction that a lock
 * can freeze, and polled delivery of diagnoses and messages, all kept as state on the system
 * object reached through HwSystem. Each Enter method goes through EnterProcessorMode, which stores
 * the mode number and then raises OnProcessorModeChanged. CollectDiagnosticMessages must be called
 * to get events at all: diagnoses stay on the system and are reported again on each call until a
 * reset removes them, while messages are removed as they are collected. In this class the lock is
 * checked only by RestrictAccess. The COM interface forwards to these members.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Constants;
using torneTec.HostCoreServer.DeviceListProvider.LowLevelAccess;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Device handle of a RapidPro system.
    /// </summary>
    [Guid("A900EFF0-7D08-4BEC-B135-B7886D3AA354"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IRpDeviceHandle)), ComSourceInterfaces(typeof(ComAccess.IRpDeviceHandleEvents), typeof(ComAccess.ICommonDeviceHandleEvents))]
    public class RpDeviceHandle : CommonDeviceHandle, IRpDeviceHandle, ComAccess.IRpDeviceHandle
    {
        /// <summary>
        /// Processor modes as ReadProcessorMode returns them
        /// </summary>
        private const int IdleMode = 0;
        /// <summary>
        /// The three values are written by the matching Enter methods.
        /// </summary>
        private const int RunMode = 1;
        private const int SleepMode = 2;

        /// <summary>
        /// Initializes a handle over an open connection to a RapidPro system
        /// </summary>
        /// <param name="connection">The connection to the system</param>
        /// <param name="linkInfo">The link of the system</param>
        /// <param name="owner">Owner object of the handle</param>
        public RpDeviceHandle(HWConnection connection, IDeviceLinkInfo linkInfo, object owner)
            : base(connection, linkInfo, owner)
        {
        }

        #region IRpDeviceHandle Members

        public uint DeviceType
        {
            // Read from the system on every access rather than cached in the handle.
            get { return this.HwSystem.DeviceType; }
        }

        public uint ProductID
        {
            get { return this.HwSystem.ProductID; }
        }

        public string SystemSerialNumber
        {
            get { return this.HwSystem.SystemSerialNumber; }
        }

        public string ComSerialNumber
        {
            get { return this.HwSystem.ComSerialNumber; }
        }

        public string ReadColdFireFirmwareVersion()
        {
            // Hands back the version string held by the system unchanged.
            return this.HwSystem.FirmwareVersion;
        }

        public string TopologyId
        {
            get { return this.HwSystem.TopologyId; }
        }

        public RpAccessRestriction GetAccessRestriction()
        {
            return this.HwSystem.AccessRestriction;
        }

        /// <summary>
        /// Restricts the access to the system.
        /// </summary>
        /// <param name="level">The restriction level</param>
        /// <returns>False if the system is locked, otherwise true.</returns>
        public bool RestrictAccess(RpAccessRestriction level)
        {
            // A locked system refuses the change and keeps its current restriction, so callers
            // must check the result.
            if (this.HwSystem.Locked)
                return false;
            // Reached only when unlocked; the new level replaces the previous one.
            this.HwSystem.AccessRestriction = level;
            return true;
        }

        public void LockHwSystem()
        {
            // Locking leaves the current restriction in place and only blocks later RestrictAccess
            // calls until UnlockHwSystem.
            this.HwSystem.Locked = true;
        }

        public void UnlockHwSystem()
        {
            this.HwSystem.Locked = false;
        }

        public int ReadProcessorMode()
        {
            // Returns the stored number; after an Enter method it is 0, 1 or 2 as in the constants
            // above.
            return this.HwSystem.ProcessorMode;
        }

        public void EnterIdleMode()
        {
            // Each Enter method raises OnProcessorModeChanged even when the mode stays the same,
            // so calling EnterRunMode twice raises the event twice.
            this.EnterProcessorMode(IdleMode);
        }

        public void EnterRunMode()
        {
            this.EnterProcessorMode(RunMode);
        }

        public void EnterSleepMode()
        {
            this.EnterProcessorMode(SleepMode);
        }

        /// <summary>
        /// Raises OnDiagnosisReceived for each pending diagnosis and OnMessageReceived for each
        /// pending message; delivered messages are removed from the system.
        /// </summary>
        public void CollectDiagnosticMessages()
        {
            // Iterates a copy, so handlers may call ResetModuleWithDiagnosis or ResetAllModules,
            // which change the list, without breaking the loop; diagnoses are not removed here.
            foreach (RpDiagnosisEventArgs diagnosis in this.HwSystem.Diagnoses.ToArray())
                this.OnDiagnosisReceived?.Invoke(this, diagnosis);
            // The copy is taken and the list cleared before any handler runs, so each message is
            // delivered at most once and a message added during the handlers waits for the next
            // call.
            RpMessageEventArgs[] messages = this.HwSystem.Messages.ToArray();
            this.HwSystem.Messages.Clear();
            foreach (RpMessageEventArgs message in messages)
                this.OnMessageReceived?.Invoke(this, message);
        }

        /// <summary>
        /// Resets the module that reported the diagnosis with the given data.
        /// </summary>
        public void ResetModuleWithDiagnosis(RpMessageData diagnosisMessagedata)
        {
            // Removes every diagnosis whose MessageValues equals the given data under
            // RpMessageData's == operator; if none matches, nothing changes and no error is
            // raised.
            this.HwSystem.Diagnoses.RemoveAll(diagnosis => diagnosis.MessageValues == diagnosisMessagedata);
        }

        public void ResetAllModules()
        {
            // After this, CollectDiagnosticMessages reports no diagnosis until new ones appear on
            // the system.
            this.HwSystem.Diagnoses.Clear();
        }

        /// <summary>
        /// Raised only from CollectDiagnosticMessages, synchronously on the calling thread.
        /// </summary>
        public event RpDiagnosisEventHandler OnDiagnosisReceived;

        public event RpMessageEventHandler OnMessageReceived;

        /// <summary>
        /// Raised after the new mode is stored, so a handler calling ReadProcessorMode already sees
        /// it.
        /// </summary>
        public event EventHandler OnProcessorModeChanged;

        #endregion

        #region Explicit interface proxy implementation

        /// <summary>
        /// The COM interface declares the common members again, so each one is forwarded to the
        /// inherited member.
        /// </summary>
        uint ComAccess.IRpDeviceHandle.DsNumber
        {
            get { return this.DsNumber; }
        }

        uint ComAccess.IRpDeviceHandle.SerialNumber
        {
            get { return this.SerialNumber; }
        }

        string ComAccess.IRpDeviceHandle.HardwareGeneration
        {
            get { return this.HardwareGeneration; }
        }

        ComAccess.IDeviceLinkInfo ComAccess.IRpDeviceHandle.LinkInfo
        {
            get { return (ComAccess.IDeviceLinkInfo)this.LinkInfo; }
        }

        uint ComAccess.IRpDeviceHandle.DeviceType
        {
            get { return this.DeviceType; }
        }

        uint ComAccess.IRpDeviceHandle.ProductID
        {
            get { return this.ProductID; }
        }

        string ComAccess.IRpDeviceHandle.SystemSerialNumber
        {
            get { return this.SystemSerialNumber; }
        }

        string ComAccess.IRpDeviceHandle.ComSerialNumber
        {
            get { return this.ComSerialNumber; }
        }

        string ComAccess.IRpDeviceHandle.ReadColdFireFirmwareVersion()
        {
            return this.ReadColdFireFirmwareVersion();
        }

        string ComAccess.IRpDeviceHandle.TopologyId
        {
            get { return this.TopologyId; }
        }

        RpAccessRestriction ComAccess.IRpDeviceHandle.GetAccessRestriction()
        {
            return this.GetAccessRestriction();
        }

        bool ComAccess.IRpDeviceHandle.RestrictAccess(RpAccessRestriction level)
        {
            return this.RestrictAccess(level);
        }

        void ComAccess.IRpDeviceHandle.LockHwSystem()
        {
            this.LockHwSystem();
        }

        void ComAccess.IRpDeviceHandle.UnlockHwSystem()
        {
            this.UnlockHwSystem();
        }

        int ComAccess.IRpDeviceHandle.ReadProcessorMode()
        {
            return this.ReadProcessorMode();
        }

        void ComAccess.IRpDeviceHandle.EnterIdleMode()
        {
            this.EnterIdleMode();
        }

        void ComAccess.IRpDeviceHandle.EnterRunMode()
        {
            this.EnterRunMode();
        }

        void ComAccess.IRpDeviceHandle.EnterSleepMode()
        {
            this.EnterSleepMode();
        }

        void ComAccess.IRpDeviceHandle.CollectDiagnosticMessages()
        {
            this.CollectDiagnosticMessages();
        }

        void ComAccess.IRpDeviceHandle.ResetAllModules()
        {
            this.ResetAllModules();
        }

        #endregion

        private void EnterProcessorMode(int mode)
        {
            // Stored before the event is raised so that handlers read the new mode.
            this.HwSystem.ProcessorMode = mode;
            this.OnProcessorModeChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
