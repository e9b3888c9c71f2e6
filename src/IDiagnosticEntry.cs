/*
 * Describes one diagnostic entry: an error code, a message, a trigger state and a link to its
 * parent diagnosis.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IDiagnosticEntry
    {
        IHWDiagnosis Parent { get; }

        uint ErrorCode { get; }
        string Message { get; }
        DiagnosticTriggerStatus State { get; }
    }
}
