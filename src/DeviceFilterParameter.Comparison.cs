using System;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    public partial class DeviceFilterParameter<T>
    {
        #region IComparable<IDeviceFilterParameter> Members

        /// <summary>
        /// Compares this instance with another filter parameter: first by criterion, then by value.
        /// String values are compared as strings; values of different types are ordered by their
        /// type names.
        /// </summary>
        /// <param name="other">The filter parameter to compare with this instance.</param>
        /// <returns>Less than zero, zero or greater than zero, as this instance orders before, with or after the other.</returns>
        public int CompareTo(IDeviceFilterParameter other)
        {
            if (other == null)
                return 1;
            int result = this.criterion.CompareTo(other.Criterion);
            if (result != 0)
                return result;

            object otherValue = other.FilterValue;
            if (this.filterValue == null || otherValue == null)
                return (this.filterValue == null ? 0 : 1) - (otherValue == null ? 0 : 1);
            if (this.filterValue is string && otherValue is string)
                return string.CompareOrdinal((string)(object)this.filterValue, (string)otherValue);
            if (this.filterValue.GetType() != otherValue.GetType())
                return string.CompareOrdinal(this.filterValue.GetType().FullName, otherValue.GetType().FullName);
            return this.filterValue.CompareTo(otherValue);
        }

        #endregion

        /// <summary>
        /// Overrides the System.Object.ToString() method
        /// </summary>
        /// <returns>The criterion and the value of the filter parameter</returns>
        public override string ToString()
        {
            return string.Format("{0} = {1}", this.filterCriteria, this.filterValue);
        }
    }
}
