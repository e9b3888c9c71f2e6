/*
 * Groups named diagnostic entries with their diagnosis capabilities and raises an event on
 * diagnosis. It also offers calls to clear acknowledged messages, reset modules and toggle
 * diagnosis and write access.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IHWDiagnosis
    {
        IDiagnosisInfo DiagnosisInfo { get; }

        ICollection<IDiagnosticEntry> DiagnosticEntries { get; }

        string Name { get; }

        event EventHandler<DiagnosisEventArgs> HWDiagnosis;

        void ClearAcknowlegedMessage(IDiagnosticEntry entry);
        void ClearAcknowlegedMessages();

        IDictionary<IDiagnosticEntry, DiagnosisType> GetVirtualDiagnosisEntries();

        void ResetAllModules();
        void ResetModule();

        void SetDiagnosis(bool enable);

        void ChangeWriteAccessTo(bool readOnly);
    }
}
