/*
 * Reports, as read-only flags, whether diagnosis, Prio1 and Prio2 are possible and whether Prio2
 * is disabled.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IDiagnosisInfo
    {
        bool DiagnosePossible { get; }
        
        bool Prio1Possible { get; }
        bool Prio2Possible { get; }
        bool Prio2Disabled { get; }
    }
}
