/*
 * Exposes the shared provider to COM through Instance; that property has no DispId, so the interop
 * layer assigns its ID.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("9D6062FC-F1E6-4e42-B599-9B65F09767DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceListProviderSingleton
    {
        IDeviceListProvider Instance { get; }
    }
}
