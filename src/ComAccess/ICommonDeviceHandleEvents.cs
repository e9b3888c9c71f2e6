/*
 * Declares a dispatch-only interface, so COM callers bind its members by ID. Its two callbacks, at
 * IDs 1000 and 1001, are named for a system becoming inaccessible or invisible.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("8537197D-E988-435d-8581-9E03A1A246B3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICommonDeviceHandleEvents
    {
        [DispId(1000)]
        void OnSystemInaccessible(
            object sender, 
            EventArgs e);

        [DispId(1001)]
        void OnSystemInvisible(
            object sender, 
            EventArgs e);
    }
}
