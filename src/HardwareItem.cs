using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using torneTec.HostCoreServer.DeviceListProvider.Simulation;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// An item of a system's hardware inventory, read from the system.
    /// </summary>
    [Guid("696388F8-CBF6-46EC-B5A0-0B86CC994857"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IHardwareItem))]
    public class HardwareItem : IHardwareItem, ComAccess.IHardwareItem
    {
        /// <summary>
        /// The item of the system this item is read from
        /// </summary>
        private readonly SimulatedItem systemItem;
        private readonly HardwareItem parent;
        private readonly List<HardwareItem> children = new List<HardwareItem>();
        private string name;
        private string type;
        private string slot;
        private uint dsNumber;
        private bool updateRequired;

        /// <summary>
        /// Initializes an item and its children from the given item of the system
        /// </summary>
        /// <param name="systemItem">The item of the system</param>
        /// <param name="parent">The parent item; null for the root</param>
        internal HardwareItem(SimulatedItem systemItem, HardwareItem parent)
        {
            this.systemItem = systemItem;
            this.parent = parent;
            this.Read();
        }

        #region IHardwareItem Members

        public ICollection<IHardwareItem> Children
        {
            get { return this.children.ToArray<IHardwareItem>(); }
        }

        public uint DSNumber
        {
            get { return this.dsNumber; }
        }

        /// <summary>
        /// Depth of the item in the tree; the root has layer 0.
        /// </summary>
        public uint Layer
        {
            get { return this.parent == null ? 0 : this.parent.Layer + 1; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public IHardwareItem Parent
        {
            get { return this.parent; }
        }

        public string Slot
        {
            get { return this.slot; }
        }

        public string Type
        {
            get { return this.type; }
        }

        public bool UpdateRequired
        {
            get { return this.updateRequired; }
        }

        public event EventHandler NameChanged;

        public event EventHandler<ChildrenModifiedEventArgs> ChildrenModified;

        /// <summary>
        /// Reads the item and its children again from the system; the root raises TopologyChanged
        /// when anything has changed.
        /// </summary>
        public void ReadConfiguration()
        {
            if (this.Read())
                this.Root.RaiseTopologyChanged();
        }

        /// <summary>
        /// Writes the item and its children to the system, which clears UpdateRequired.
        /// </summary>
        public void WriteConfiguration()
        {
            this.systemItem.UpdateRequired = this.updateRequired = false;
            foreach (HardwareItem child in this.children)
                child.WriteConfiguration();
        }

        #endregion

        #region Explicit interface proxy implementation

        bool ComAccess.IHardwareItem.UpdateRequired
        {
            get { return this.UpdateRequired; }
        }

        #endregion

        /// <summary>
        /// The root of the tree
        /// </summary>
        private HWTopology Root
        {
            get { return this.parent == null ? (HWTopology)this : this.parent.Root; }
        }

        /// <summary>
        /// The item and its children as XML
        /// </summary>
        internal XElement ToXml()
        {
            return new XElement("Item",
                new XAttribute("Name", this.name ?? string.Empty),
                new XAttribute("Type", this.type ?? string.Empty),
                new XAttribute("Slot", this.slot ?? string.Empty),
                new XAttribute("DSNumber", this.dsNumber),
                new XAttribute("UpdateRequired", this.updateRequired),
                this.children.Select(child => child.ToXml()));
        }

        /// <summary>
        /// Reads the item and its children from the system and raises the events of what has changed.
        /// </summary>
        /// <returns>True if anything has changed.</returns>
        private bool Read()
        {
            bool changed = this.type != this.systemItem.Type || this.slot != this.systemItem.Slot
                || this.dsNumber != this.systemItem.DSNumber || this.updateRequired != this.systemItem.UpdateRequired;
            this.type = this.systemItem.Type;
            this.slot = this.systemItem.Slot;
            this.dsNumber = this.systemItem.DSNumber;
            this.updateRequired = this.systemItem.UpdateRequired;
            if (this.name != this.systemItem.Name)
            {
                this.name = this.systemItem.Name;
                changed = true;
                this.NameChanged?.Invoke(this, EventArgs.Empty);
            }

            List<HardwareItem> removed = this.children.Where(child => !this.systemItem.Children.Contains(child.systemItem)).ToList();
            this.children.RemoveAll(removed.Contains);
            foreach (HardwareItem child in this.children)
                changed |= child.Read();
            List<HardwareItem> added = this.systemItem.Children.Where(item => !this.children.Any(child => child.systemItem == item))
                .Select(item => new HardwareItem(item, this)).ToList();
            this.children.AddRange(added);
            if (added.Count > 0 || removed.Count > 0)
            {
                changed = true;
                this.ChildrenModified?.Invoke(this, new ChildrenModifiedEventArgs(added.ToArray<IHardwareItem>(), removed.ToArray<IHardwareItem>()));
            }
            return changed;
        }
    }
}
