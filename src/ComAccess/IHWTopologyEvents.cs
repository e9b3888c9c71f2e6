/*
 * Declares a dispatch-only event interface whose single callback, at ID 1000, is named for a
 * topology change and carries plain EventArgs.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("5996F128-517C-4949-8C63-08157481A6A4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHWTopologyEvents
    {
        [DispId(1000)]
        void TopologyChanged(
            object sender,
            EventArgs e);
    }
}
