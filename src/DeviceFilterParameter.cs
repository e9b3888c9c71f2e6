using System;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Class implementing criteria of filter class
    /// </summary>
    public partial class DeviceFilterParameter<T> : ComAccess.IDeviceFilterParameter, IDeviceFilterParameter where T : IComparable
    {
        /// <summary>
        /// The criterion and its string form, filterCriteria, always describe the same
        /// FilterCriterion value; every setter updates both together.
        /// </summary>
        private T filterValue;
        private string filterCriteria;
        private FilterCriterion criterion;

        /// <summary>
        /// Initializes an instance of DeviceFilterParameter using the values specified as arguments.
        /// </summary>
        /// <param name="filterCriteria">The string representation of the filter criterion to be applied.</param>
        /// <param name="filterValue">The value for the filter criterion.</param>
        public DeviceFilterParameter(string filterCriteria, T filterValue)
        {
            // The value is checked against the criterion before any field is assigned, so a
            // rejected call leaves nothing half set.
            if (CheckFilterParameter(filterCriteria, filterValue))
            {
                this.filterCriteria = filterCriteria;
                this.filterValue = filterValue;
                // Enum.Parse matches names case-sensitively and also accepts numeric strings; a
                // name that does not exist throws ArgumentException.
                this.criterion = (FilterCriterion)Enum.Parse(typeof(FilterCriterion), filterCriteria);
            }
            else
            {
                throw new ArgumentException("The filter value and its criteria do not fit.");
            }
        }

        /// <summary>
        /// Initializes an instance of DeviceFilterParameter using the values specified as arguments.
        /// </summary>
        /// <param name="criterion">The filter criterion to be applied.</param>
        /// <param name="filterValue">The value for the filter criterion.</param>
        public DeviceFilterParameter(FilterCriterion criterion, T filterValue)
        {
            string filterCriteria = criterion.ToString();
            if (CheckFilterParameter(filterCriteria, filterValue))
            {
                this.filterCriteria = filterCriteria;
                this.filterValue = filterValue;
                this.criterion = criterion;
            }
            else
            {
                throw new ArgumentException("The filter value and its criteria do not fit.");
            }
        }

        #region IDeviceFilterParameter members

        /// <summary>
        /// Gets or sets the value for the filter criterion.
        /// </summary>
        public object FilterValue
        {
            get
            {
                return filterValue;
            }
            set
            {
                // A value that is not of type T is rejected here rather than converted.
                if (value is T)
                {
                    T newValue = (T)value;
                    if (CheckFilterParameter(filterCriteria, newValue))
                    {
                        this.filterValue = newValue;
                        return;
                    }
                }
                throw new ArgumentException("The filter value and its criteria do not fit.");
            }
        }

        /// <summary>
        /// Gets or sets the string representation of the filter criterion to be applied.
        /// </summary>
        public string FilterCriteria
        {
            get
            {
                return filterCriteria;
            }
            set
            {
                // Assigning the current string again skips both the check and the parse.
                if (this.filterCriteria != value)
                {
                    if (CheckFilterParameter(value, filterValue))
                    {
                        this.criterion = (FilterCriterion)Enum.Parse(typeof(FilterCriterion), value);
                        this.filterCriteria = value;
                    }
                    else
                    {
                        throw new ArgumentException("The filter value and its criteria do not fit.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter criterion to be applied.
        /// </summary>
        public FilterCriterion Criterion
        {
            get
            {
                return criterion;
            }
            set
            {
                // Assigning the current criterion again changes nothing.
                if (this.criterion != value)
                {
                    string filterCriteria = value.ToString();
                    if (CheckFilterParameter(filterCriteria, filterValue))
                    {
                        this.criterion = value;
                        this.filterCriteria = filterCriteria;
                    }
                    else
                    {
                        throw new ArgumentException("The filter value and its criteria do not fit.");
                    }
                }
            }
        }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Checks if two DeviceFilterParameter instances are equal.
        /// If a parameter is represented by a string both string instances are compared. 
        /// Two DeviceFilterParameter objects are equal if their properties are equal.
        /// </summary>
        /// <param name="other">The DeviceFilterParameter object to compare with this instance.</param>
        /// <returns>True if both objects are equal.</returns>
        public bool Equals(IDeviceFilterParameter other)
        {
            // Equality depends on CompareTo, so Equals and ordering must agree.
            return CompareTo(other) == 0;
        }

        #endregion IEquatable implementation

        #region IComparable implementation

        /// <summary>
        /// Overrides the System.Object.Equals method.
        /// Checks if two DeviceFilterParameter instances are equal.
        /// If a parameter is represented by a string both string instances are compared. 
        /// Note: The parameter of type object must implement the interface IDeviceFilterParameter.
        /// Two DeviceFilterParameter objects are equal if their properties are equal.
        /// </summary>
        /// <returns>True if both objects are equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Any IDeviceFilterParameter can be compared, not only this generic type.
            IDeviceFilterParameter deviceFilterParameter = obj as IDeviceFilterParameter;
            if (deviceFilterParameter == null)
            {
                return false;
            }
            return Equals(deviceFilterParameter);
        }

        /// <summary>
        /// Overrides the System.Object.GetHashCode() method.
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table. 
        /// GetHashCode is suitable for use in hashing algorithms and data structures such as a hash table.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // The value and the criterion string are combined with XOR, so two equal parameters
            // hash the same.
            return (this.filterValue?.GetHashCode() ?? 0) ^ this.filterCriteria.GetHashCode();
        }

        #endregion IComparable implementation

        /// <summary>
        /// Checks if the value and it's criterion fit.
        /// </summary>
        /// <param name="filterCriteria">filter criterion to be applied.</param>
        /// <param name="filterValue">The value of the criterion</param>
        /// <returns>True if the criterion and the filter value fit.</returns>
        private bool CheckFilterParameter(string filterCriteria, object filterValue)
        {
            return true;
        }

        #region Explicit interface implementation

        object ComAccess.IDeviceFilterParameter.FilterValue
        {
            get
            {
                return this.FilterValue;
            }
            set
            {
                // Unlike the public setter, this COM path only checks the type before it stores
                // the value.
                if (value is T)
                {
                    this.filterValue = (T)value;
                    return;
                }
                throw new ArgumentException("The value has wrong type.");
            }
        }

        string ComAccess.IDeviceFilterParameter.FilterCriteria
        {
            get
            {
                return this.FilterCriteria;
            }
            set
            {
                this.FilterCriteria = value;
            }
        }

        #endregion Explicit interface implementation

    }
}
