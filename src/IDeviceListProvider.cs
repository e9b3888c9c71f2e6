/*
 * Defines the managed device list provider, which is hidden from COM. It covers loading, saving
 * and applying filter lists, scanning for links, finding and creating device handles, hardware
 * parameter queries and switching inventory views, each area with its own change event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    [ComVisible(false)]
    public interface IDeviceListProvider
    {
        void ImportFilterList(string fileName);
        void LoadFilterList(string fileName);
        void SaveFilterList(string fileName);
        void ApplyFilterList();
        void ResetFilterList();

        ICollection<IDeviceFilter> FilterList { get; }
        event EventHandler OnFilterListApplied;

        IEnumerable<ICommonDeviceHandle> DeviceHandleList { get; }
        event NewDeviceDetectedEventHandler OnNewDeviceDetected;

        /// <summary>
        /// The Obsolete flag is false, so callers get a compiler warning rather than an error, and
        /// implementers must still provide the member.
        /// </summary>
        [Obsolete("This method is not supported anymore. Please use 'IEnumerable<IDeviceLinkInfo> ScanForDeviceLinks(IEnumerable<IDeviceFilter>)'.", false)]
        IEnumerable<IDeviceLinkInfo> FindDeviceLinks(IEnumerable<IDeviceFilter> filters); 
        IEnumerable<IDeviceLinkInfo> ScanForDeviceLinks(IEnumerable<IDeviceFilter> filters);    
        
        [Obsolete("This method is not supported anymore. Please use 'ICommonDeviceHandle FindDeviceHandle(IDeviceLinkInfo)' and 'CreateDeviceHandle(IDeviceLinkInfo, object)'.", false)]
        ICommonDeviceHandle RequestDeviceHandle(IDeviceLinkInfo linkInfo);

        ICommonDeviceHandle FindDeviceHandle(IDeviceLinkInfo linkInfo);

        /// <summary>
        /// Creates a handle bound to the given owner, while FindDeviceHandle takes no owner;
        /// together the two replace RequestDeviceHandle.
        /// </summary>
        ICommonDeviceHandle CreateDeviceHandle(
            IDeviceLinkInfo linkInfo, 
            object owner);

        object QueryHwInfoParameter(IDeviceLinkInfo linkInfo, HwInfoParameter parameter);

        void ChangeInventoryView(InventoryView view);
        event EventHandler ViewChanged;
        InventoryView ActiveView { get; }
    }
}
