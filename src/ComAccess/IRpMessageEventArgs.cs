/*
 * Exposes a device message to COM as its raw data, its text and an RpMessageType of Information,
 * Warning or Error.
 */
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.Constants;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("490CEA5C-BF15-489f-942B-24512A2C3CA2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRpMessageEventArgs
    {
        [DispId(1)]
        RpMessageData MessageValues { get; }

        [DispId(2)]
        string MessageText { get; }

        [DispId(3)]
        RpMessageType MessageType { get; }
    }
}
