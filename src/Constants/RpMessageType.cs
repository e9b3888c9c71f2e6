/*
 * Grades device messages for COM as Information, Warning or Error, with values 0 to 2 matching
 * their dispatch IDs.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.Constants
{
    [ComVisible(true)]
    [Guid("26A9D075-CCA5-4f7e-8ABE-20E766F5E772")]
    public enum RpMessageType
    {
        [DispId(0)]
        Information = 0x00,
        [DispId(1)]
        Warning = 0x01,
        [DispId(2)]
        Error = 0x02
    }
}
