using System.Collections.Generic;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Provide an event of ad child item was added or removed.
    /// </summary>
    /// <remarks>
    /// This class is used for the IHardwareItem's event OnChildrenModified. It can be used to find out what was added to or removed from the children of an IHardwareItem instance.
    /// </remarks>
    public class ChildrenModifiedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Either set may be null, so handlers must check both before enumerating them.
        /// </summary>
        private readonly IEnumerable<IHardwareItem> newChildren;
        private readonly IEnumerable<IHardwareItem> removedChildren;

        /// <summary>
        /// Constructor of the ChildrenModifiedEventArgs class.
        /// </summary>
        /// <param name="newChildren">Set of entries that were added as children. May be null.</param>
        /// <param name="removedChildren">Set of entries that were removed from children. May be null.</param>
        public ChildrenModifiedEventArgs(IEnumerable<IHardwareItem> newChildren, IEnumerable<IHardwareItem> removedChildren)
        {
            // The sets are stored as passed, so a caller that later changes its collection also
            // changes what handlers see.
            this.newChildren = newChildren;
            this.removedChildren = removedChildren;
        }

        /// <summary>
        /// Set of entries that were added as children. May be null.
        /// </summary>
        public IEnumerable<IHardwareItem> NewChildren
        {
            get { return newChildren; }
        }

        /// <summary>
        /// Set of entries that were removed from children. May be null.
        /// </summary>
        public IEnumerable<IHardwareItem> RemovedChildren
        {
            get { return removedChildren; }
        }
    }
}
