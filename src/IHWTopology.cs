/*
 * Extends a hardware item with CPU presence, a device handle, a device name, saving to a file and
 * a change event.
 */
using System;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IHWTopology : IHardwareItem
    {
        bool HasCpu { get; }
        void Save(string filename);

        ICommonDeviceHandle DeviceHandle { get; }
        event EventHandler TopologyChanged;

        string DeviceName { get; }
    }
}
