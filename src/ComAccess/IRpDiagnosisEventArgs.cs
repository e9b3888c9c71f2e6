/*
 * Exposes a diagnosis event's message data and a method that returns its identification as an
 * array of unsigned integers.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("199CE3FF-3A0E-40a1-A1B6-D4B25D5E5282")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRpDiagnosisEventArgs
    {      
        [DispId(1)]
        RpMessageData MessageValues { get; }

        [DispId(2)]
        uint[] GetMessageIdentification();
    }
}
