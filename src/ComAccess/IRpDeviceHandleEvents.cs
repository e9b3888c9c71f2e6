/*
 * Declares a dispatch-only event interface whose three callbacks, at IDs 1100 to 1102, deliver
 * diagnosis data, messages and processor-mode changes; the last one carries plain EventArgs.
 */
using System.Runtime.InteropServices;
using System;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("B000F2F2-8858-49cd-BB6E-115112A55820")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRpDeviceHandleEvents
    {
        [DispId(1100)]
        void OnDiagnosisReceived(
            object sender, 
            RpDiagnosisEventArgs e);

        [DispId(1101)]
        void OnMessageReceived(
            object sender,
            RpMessageEventArgs e);

        [DispId(1102)]
        void OnProcessorModeChanged(
            object sender, 
            EventArgs e);
    }
}
