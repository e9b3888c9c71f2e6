/*
 * Describes a named filter for COM. It holds a collection of filter parameters and has Inverted
 * and Active switches, and its collection members mirror ICollection<T> so COM clients can manage
 * parameters by dispatch ID.
 */
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    [ComVisible(true)]
    [Guid("75CDF290-46DC-4779-AA32-C59F2D82E5CB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeviceFilter
    {
        [DispId(1)]
        void Add(IDeviceFilterParameter item);
        
        [DispId(2)]
        void Clear();

        [DispId(3)]
        bool Contains(IDeviceFilterParameter item);

        [DispId(4)]
        void CopyTo(
            IDeviceFilterParameter[] array,
            int arrayIndex);

        [DispId(5)]
        int Count { get; }

        [DispId(6)]
        bool Remove(IDeviceFilterParameter item);

        /// <summary>
        /// Returns the non-generic enumerator, because COM cannot marshal a generic
        /// IEnumerator&lt;T&gt;.
        /// </summary>
        [DispId(7)]
        System.Collections.IEnumerator GetEnumerator();

        [DispId(8)]
        IDeviceFilterParameter[] FilterParameters { get; }

        [DispId(9)]
        bool Inverted { get; set; }

        [DispId(10)]
        bool Active { get; set; }

        [DispId(11)]
        string Name { get; set; }
    }
}
