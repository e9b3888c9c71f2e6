using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Defines the filter operations that objects accept
   /// </summary>
   [Guid("79D872DD-A43D-4bc6-8E94-F0314D3E9D93")]
   [ComVisible(true)]
   public enum FilterCriterion : uint
   {
      /// <summary>
      /// Filter by interface type
      /// <para/>Filter value is of type string
      /// </summary>
      [DispId(0)]
      InterfaceType,
      /// <summary>
      /// Filter by protocol type
      /// <para/>Filter value is of type string
      /// </summary>
      [DispId(1)]
      ProtocolType,
      /// <summary>
      /// Filter by IP address
      /// <para/>Filter value is of type integer
      /// </summary>
      [DispId(2)]
      IpAddress,
      /// <summary>
      /// Filter by alias name
      /// <para/>Filter value is of type string
      /// </summary>
      [DispId(3)]
      AliasName,
      /// <summary>
      /// Filter by serial number
      /// <para/>Filter value is of type integer
      /// </summary>
      [DispId(4)]
      SerialNumber,
      /// <summary>
      /// Filter by DS-number
      /// <para/>Filter value is of type integer
      /// </summary>
      [DispId(5)]
      DsNumber,
      /// <summary>
      /// Filter by system name
      /// <para/>Filter is valid for RCPHIL systems
      /// </summary>
      [DispId(6)]
      SystemName,
      /// <summary>
      /// Filter by board name
      /// <para/>Filter is valid for RTI-CAN modules
      /// </summary>
      [DispId(7)]
      BoardName
   }
}

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
   /// <summary>
   /// Implementation of the interface IDeviceFilterParameter
   /// </summary>
   [Guid("90407B3F-D91E-4d29-AB58-8224807D094A")]
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IDeviceFilterParameter))]
   [ClassInterface(ClassInterfaceType.None)]
   [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
   public class DeviceFilterParameter : IDeviceFilterParameter, HostCoreServer.DeviceListProvider.IDeviceFilterParameter
   {
      /// <summary>
      /// All state is held in a wrapped generic instance over IComparable. Setters build a new
      /// instance instead of changing the old one.
      /// </summary>
      private HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable> filterParameter;

      /// <summary>
      /// Initializes a new instance of the DeviceFilterParameter
      /// </summary>
      public DeviceFilterParameter()
      {
         this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(FilterCriterion.InterfaceType.ToString(), 0u);
      }

      /// <summary>
      /// Initializes an instance of DeviceFilterParameter using the values specified as arguments.
      /// </summary>
      /// <param name="filterCriteria">The string representation of the filter criterion to be applied.</param>
      /// <param name="filterValue">The value for the filter criterion.</param>
      public DeviceFilterParameter(string filterCriteria, object filterValue)
      {
         // COM hands values in as object, so anything that does not implement IComparable is
         // rejected before the wrapped instance is built.
         IComparable filter = filterValue as IComparable;
         if (filter != null)
         {
            this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(filterCriteria, filter);
         }
         else
            throw new ArgumentException("The parameter does not implement \"IComparable\".", "filterValue");
      }

      /// <summary>
      /// Initializes an instance of DeviceFilterParameter using the values specified as arguments.
      /// </summary>
      /// <param name="criterion">The filter criterion to be applied.</param>
      /// <param name="filterValue">The value for the filter criterion.</param>
      public DeviceFilterParameter(FilterCriterion criterion, object filterValue)
      {
         IComparable filter = filterValue as IComparable;
         if (filter != null)
         {
            this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(criterion, filter);
         }
         else
            throw new ArgumentException("The parameter does not implement \"IComparable\".", "filterValue");
      }

      #region IDeviceFilterParameter members

      /// <summary>
      /// Gets or sets the value for the filter criterion.
      /// </summary>
      public object FilterValue
      {
         get
         {
            return this.filterParameter.FilterValue;
         }
         set
         {
            IComparable filter = value as IComparable;
            if (filter != null)
            {
               // The current criterion string is kept and only the value is replaced.
               this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(this.filterParameter.FilterCriteria, filter);
            }
            else
               throw new ArgumentException("The value does not implement \"IComparable\".");
         }
      }
      /// <summary>
      /// Gets or sets the string representation of the filter criterion to be applied.
      /// </summary>
      public string FilterCriteria
      {
         get
         {
            return this.filterParameter.FilterCriteria;
         }
         set
         {
            // A new wrapped instance re-parses the criterion, so an unknown name throws and the
            // old state stays as it was.
            this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(value, (IComparable)this.filterParameter.FilterValue);
         }
      }

      /// <summary>
      /// Gets or sets the filter criterion to be applied.
      /// </summary>
      public FilterCriterion Criterion
      {
         get
         {
            return this.filterParameter.Criterion;
         }
         set
         {
            this.filterParameter = new HostCoreServer.DeviceListProvider.DeviceFilterParameter<IComparable>(value, (IComparable)this.filterParameter.FilterValue);
         }
      }
      #endregion

      #region Explicit interface implementation

      object HostCoreServer.DeviceListProvider.IDeviceFilterParameter.FilterValue
      {
         get
         {
            return this.filterParameter.FilterValue;
         }
         set
         {
            // The .NET interface path writes into the existing wrapped instance instead of
            // building a new one.
            this.filterParameter.FilterValue = value;
         }
      }

      string HostCoreServer.DeviceListProvider.IDeviceFilterParameter.FilterCriteria
      {
         get
         {
            return this.filterParameter.FilterCriteria;
         }
         set
         {
            this.filterParameter.FilterCriteria = value;
         }
      }

      #endregion

      #region IEquatable implementation

      bool IEquatable<HostCoreServer.DeviceListProvider.IDeviceFilterParameter>.Equals(HostCoreServer.DeviceListProvider.IDeviceFilterParameter other)
      {
         return this.filterParameter.Equals(other);
      }

      #endregion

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
         // Equality and hashing are passed to the wrapped instance, so both follow its rules.
         return this.filterParameter.Equals(obj);
      }

      /// <summary>
      /// Overrides the System.Object.GetHashCode() method.
      /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table. 
      /// GetHashCode is suitable for use in hashing algorithms and data structures such as a hash table.
      /// </summary>
      /// <returns>Hash code.</returns>
      public override int GetHashCode()
      {
         return this.filterParameter.GetHashCode();
      }

      #endregion

      /// <summary>
      /// Overrides the System.Object.ToString() method
      /// </summary>
      /// <returns>The string representation of the filter</returns>
      public override string ToString()
      {
         return this.filterParameter.ToString();
      }

      #region IComparable<IDeviceFilterParameter> Members

      int IComparable<HostCoreServer.DeviceListProvider.IDeviceFilterParameter>.CompareTo(HostCoreServer.DeviceListProvider.IDeviceFilterParameter other)
      {
         return this.filterParameter.CompareTo(other);
      }

      #endregion
   }
}
