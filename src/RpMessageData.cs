using System.Globalization;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Structure, which represents an RapidPro message.
   /// </summary>
   [ComVisible(true), Guid("7FF61A50-9BF1-4b11-9C19-ACEB251D3F6A")]
   public struct RpMessageData
   {
      /// <summary>
      /// RapidPro error number as defined in the inc file.
      /// </summary>
      public uint ErrorNumber;
      /// <summary>
      /// High error code number. E.g. module ID.
      /// </summary>
      public uint ErrorCodeHigh;
      /// <summary>
      /// Low error code number. E.g. sub module functionality.
      /// </summary>
      public uint ErrorCodeLow;
      /// <summary>
      /// High part of the timestamp of the error.
      /// </summary>
      public uint TimestampHigh;
      /// <summary>
      /// Low part of the timestamp of the error.
      /// </summary>
      public uint TimestampLow;
      /// <summary>
      /// Low level data for advanced error analysis.
      /// </summary>
      public byte[] LowLevelData;

      /// <summary>
      /// Initializes RpMessageData structure with the passed values
      /// </summary>
      /// <param name="errorNumber">The error number</param>
      /// <param name="errorCodeHigh">The high part of the error code</param>
      /// <param name="errorCodeLow">The low part of the error code</param>
      /// <param name="timestampHigh">The high part of the timestamp</param>
      /// <param name="timestampLow">The low part of the timestamp</param>
      /// <param name="lowLevelData">Low level data</param>
      public RpMessageData(uint errorNumber, uint errorCodeHigh, uint errorCodeLow, uint timestampHigh, uint timestampLow, byte[] lowLevelData)
      {
         this.ErrorNumber = errorNumber;
         this.ErrorCodeHigh = errorCodeHigh;
         this.ErrorCodeLow = errorCodeLow;
         this.TimestampHigh = timestampHigh;
         this.TimestampLow = timestampLow;
         // The array is copied so that later changes by the caller do not reach this struct. A
         // null array becomes an empty one.
         if (lowLevelData != null)
            this.LowLevelData = (byte[])lowLevelData.Clone();
         else
            this.LowLevelData = new byte[0];
      }

      /// <summary>
      /// Prints the error code in hex format.
      /// </summary>
      public override string ToString()
      {
         // Fields are printed as lowercase hex in invariant culture; LowLevelData is not included.
         // For example, error number 255 prints as "0xff".
         return "{ 0x" + ErrorNumber.ToString("x", CultureInfo.InvariantCulture)
            + " 0x" + ErrorCodeHigh.ToString("x", CultureInfo.InvariantCulture)
            + " 0x" + ErrorCodeLow.ToString("x", CultureInfo.InvariantCulture)
            + " 0x" + TimestampHigh.ToString("x", CultureInfo.InvariantCulture)
            + " 0x" + TimestampLow.ToString("x", CultureInfo.InvariantCulture)
            + "}";
      }

      public override bool Equals(object obj)
      {
         if (obj == null)
            return false;
         if (!(obj is RpMessageData))
            return false;
         // Equality compares only the five numeric fields and ignores LowLevelData.
         return (this == (RpMessageData)obj);
      }

      /// <summary>
      /// Implements comparison operator ==
      /// </summary>
      /// <param name="value1">The first value to compare</param>
      /// <param name="value2">The second value to compare</param>
      /// <returns>The result of the comparison</returns>
      public static bool operator ==(RpMessageData value1, RpMessageData value2)
      {
         // Two messages with identical numbers but different low-level data count as equal.
         return (
            value1.ErrorNumber == value2.ErrorNumber &&
            value1.ErrorCodeHigh == value2.ErrorCodeHigh &&
            value1.ErrorCodeLow == value2.ErrorCodeLow &&
            value1.TimestampHigh == value2.TimestampHigh &&
            value1.TimestampLow == value2.TimestampLow
            );
      }

      /// <summary>
      /// Implements comparison operator !=
      /// </summary>
      /// <param name="value1">The first value to compare</param>
      /// <param name="value2">The second value to compare</param>
      /// <returns>The result of the comparison</returns>
      public static bool operator !=(RpMessageData value1, RpMessageData value2)
      {
         return !(value1 == value2);
      }

      public override int GetHashCode()
      {
         return base.GetHashCode();
      }
   }
}
