/*
 * Defines the managed, disposable counterpart of the COM Hil handle. It has the same identity
 * values and restriction calls, but GetAccessRestrictionInfo returns the restrictions as one
 * dictionary instead of an array plus per-ID lookups.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    [ComVisible(false)]
    public interface IHilDeviceHandle : ICommonDeviceHandle, IDisposable
    {
        uint HandleType { get; }
        uint SystemId { get; }
        string SystemName { get; }
        string BoardName { get; }
        string AliasName { get; }
        uint DscnHimVersion { get; }
        uint InterfaceType { get; }

        void RestrictAccess(uint applicationId, uint accessLevel);
        void UnRestrictAccess(uint applicationId);
        IDictionary<uint, uint> GetAccessRestrictionInfo();
    }
}
