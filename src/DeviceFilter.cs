/*
 * A named, ordered list of filter parameters with an active flag and an inverted flag, offered
 * both as a generic collection and through a COM interface. The COM members cast each argument to
 * the .NET parameter type and forward to the same list and fields, so changes made through either
 * view show in the other. COM copying and the FilterParameters property work on a new array built
 * by casting each stored parameter to its COM interface.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// A named set of filter parameters, which are linked according the logic AND.
    /// </summary>
    /// <remarks>
    /// A new filter is active and not inverted.
    /// </remarks>
    [Guid("8FF47FA1-F85B-4262-8F2A-F811472CB39E"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IDeviceFilter))]
    public class DeviceFilter : IDeviceFilter, ComAccess.IDeviceFilter
    {
        /// <summary>
        /// Keeps insertion order and accepts duplicates; Contains and Remove use the items'
        /// equality, and Remove takes out only the first matching entry.
        /// </summary>
        private readonly List<IDeviceFilterParameter> parameters = new List<IDeviceFilterParameter>();
        private bool inverted;
        /// <summary>
        /// Starts true, so a filter takes part as soon as it is created; inverted starts false.
        /// </summary>
        private bool active = true;
        /// <summary>
        /// Stays null until a name is assigned.
        /// </summary>
        private string name;

        #region IDeviceFilter Members

        /// <summary>
        /// Returns true if the filter behaves invertedly, otherwise false.
        /// </summary>
        public bool Inverted
        {
            get { return this.inverted; }
            set { this.inverted = value; }
        }

        /// <summary>
        /// Sets/returns whether the filter is enabled or not
        /// </summary>
        public bool Active
        {
            get { return this.active; }
            set { this.active = value; }
        }

        /// <summary>
        /// The Name of the filter
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        #endregion

        #region ICollection<IDeviceFilterParameter> Members

        public void Add(IDeviceFilterParameter item)
        {
            this.parameters.Add(item);
        }

        public void Clear()
        {
            this.parameters.Clear();
        }

        public bool Contains(IDeviceFilterParameter item)
        {
            return this.parameters.Contains(item);
        }

        public void CopyTo(IDeviceFilterParameter[] array, int arrayIndex)
        {
            // List<T>.CopyTo throws if the array is null, the index is negative or the room left
            // after arrayIndex is smaller than Count.
            this.parameters.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.parameters.Count; }
        }

        public bool IsReadOnly
        {
            // False because Add, Clear and Remove change the list in place.
            get { return false; }
        }

        public bool Remove(IDeviceFilterParameter item)
        {
            return this.parameters.Remove(item);
        }

        public IEnumerator<IDeviceFilterParameter> GetEnumerator()
        {
            // Adding or removing parameters while this enumerator is in use makes its next
            // MoveNext throw InvalidOperationException.
            return this.parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Explicit interface proxy implementation

        void ComAccess.IDeviceFilter.Add(ComAccess.IDeviceFilterParameter item)
        {
            // The COM parameter must also implement the .NET parameter interface; otherwise the
            // cast throws InvalidCastException and nothing is added.
            this.Add((IDeviceFilterParameter)item);
        }

        void ComAccess.IDeviceFilter.Clear()
        {
            this.Clear();
        }

        bool ComAccess.IDeviceFilter.Contains(ComAccess.IDeviceFilterParameter item)
        {
            return this.Contains((IDeviceFilterParameter)item);
        }

        void ComAccess.IDeviceFilter.CopyTo(ComAccess.IDeviceFilterParameter[] array, int arrayIndex)
        {
            // The target array has the COM element type, so it is filled from the converted copy
            // rather than from the list itself.
            this.FilterParameters.CopyTo(array, arrayIndex);
        }

        int ComAccess.IDeviceFilter.Count
        {
            get { return this.Count; }
        }

        bool ComAccess.IDeviceFilter.Remove(ComAccess.IDeviceFilterParameter item)
        {
            return this.Remove((IDeviceFilterParameter)item);
        }

        IEnumerator ComAccess.IDeviceFilter.GetEnumerator()
        {
            // The generic enumerator also serves as the non-generic one COM expects.
            return this.GetEnumerator();
        }

        ComAccess.IDeviceFilterParameter[] ComAccess.IDeviceFilter.FilterParameters
        {
            get { return this.FilterParameters; }
        }

        bool ComAccess.IDeviceFilter.Inverted
        {
            get { return this.Inverted; }
            set { this.Inverted = value; }
        }

        bool ComAccess.IDeviceFilter.Active
        {
            get { return this.Active; }
            set { this.Active = value; }
        }

        string ComAccess.IDeviceFilter.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion

        /// <summary>
        /// The parameters in their COM form.
        /// </summary>
        private ComAccess.IDeviceFilterParameter[] FilterParameters
        {
            // Builds a new array on each call, so changing it does not change the filter; ToArray
            // throws InvalidCastException if any stored parameter lacks the COM interface.
            get { return this.parameters.Cast<ComAccess.IDeviceFilterParameter>().ToArray(); }
        }
    }
}
