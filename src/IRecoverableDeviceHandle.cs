/*
 * Defines a disposable device handle that raises OnRecovered.
 */
using System;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IRecoverableDeviceHandle : ICommonDeviceHandle, IDisposable
    {
        event EventHandler OnRecovered;
    }
}
