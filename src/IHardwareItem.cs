/*
 * Models a node in a hardware tree linked by Parent and Children. Each node carries its number,
 * layer, slot and type, reads and writes its own configuration, and raises events on renaming and
 * child changes.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    public interface IHardwareItem
    {
        ICollection<IHardwareItem> Children { get; }
        uint DSNumber { get; }
        uint Layer { get; }
        string Name { get; }
        IHardwareItem Parent { get; }
        string Slot { get; }
        string Type { get; }
        bool UpdateRequired { get; }
        event EventHandler NameChanged;

        void ReadConfiguration();
        void WriteConfiguration();
        event EventHandler<ChildrenModifiedEventArgs> ChildrenModified;
    }
}
