/*
 * Reads and writes mounting parameters and switches them between read-only and writeable.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IMountingParameters
    {
        void WriteMountingParameters();
        void ReadMountingParameters();

        void SetReadOnly();
        void MakeWriteable();
    }
}
