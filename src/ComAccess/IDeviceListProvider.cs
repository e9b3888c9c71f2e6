/*
 * Defines the COM-facing device list provider. Clients add, remove or clear filters, read the
 * filters and device handles as arrays, and import, load or save filter lists by file name.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("A7F78D8B-4512-4baa-89C0-397A77DB399E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceListProvider
    {
        [DispId(1)]
        void AddFilter(IDeviceFilter filter);

        [DispId(2)]
        void RemoveFilter(IDeviceFilter filter);

        [DispId(3)]
        void ClearFilterList();

        [DispId(4)]
        IDeviceFilter[] FilterList { get; }

        /// <summary>
        /// Elements are typed object, so each can be any handle interface.
        /// </summary>
        [DispId(5)]
        object[] DeviceHandleList { get; }

        [DispId(6)]
        void ImportFilterList(string fileName);

        [DispId(7)]
        void LoadFilterList(string fileName);

        [DispId(8)]
        void SaveFilterList(string fileName);
    }
}
