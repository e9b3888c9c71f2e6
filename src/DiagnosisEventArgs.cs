/*
 * Carries one diagnostic entry to event handlers: the constructor stores it in a readonly field,
 * and DiagnosisData returns that same reference unchanged.
 */
using System;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    [Serializable]
    public class DiagnosisEventArgs : EventArgs
    {
        private readonly IDiagnosticEntry diagnosisData;
        public DiagnosisEventArgs(IDiagnosticEntry diagnosisData)
        {
            this.diagnosisData = diagnosisData;
        }
        public IDiagnosticEntry DiagnosisData
        {
            get
            {
                return diagnosisData;
            }
        }
    }
}
