/*
 * Event data that pairs a message identification array with an RpMessageData value; the public
 * members and the explicit COM interface members all read the same two fields, which are set once
 * in the constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Argument type for call-back diagnosis for RapidPro messages. 
   /// </summary>
   [Guid("AF5A5C73-1EFB-401d-B451-FF1F2898BF86"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IRpDiagnosisEventArgs))]
   public class RpDiagnosisEventArgs : EventArgs, ComAccess.IRpDiagnosisEventArgs
   {
      private uint[] mIdentification;
      /// <summary>
      /// RpMessageData is a struct, so every read returns a copy, though each copy shares the same
      /// LowLevelData array.
      /// </summary>
      private RpMessageData mValues;

      /// <summary>
      /// The identification array is stored by reference, not cloned, so later changes the caller
      /// makes to it show up through GetMessageIdentification.
      /// </summary>
      public RpDiagnosisEventArgs(uint[] messageIdentification, RpMessageData messageValues)
      {
         this.mIdentification = messageIdentification;
         this.mValues = messageValues;
      }

      /// <summary>
      /// Returns the mesage identification.
      /// </summary>
      public uint[] GetMessageIdentification()
      {
         return (this.mIdentification);
      }

      /// <summary>
      /// Get the value for this message.
      /// </summary>
      public RpMessageData MessageValues
      {
         get
         {
            return (this.mValues);
         }
      }

      #region IRpDiagnosisEventArgs Members

      RpMessageData ComAccess.IRpDiagnosisEventArgs.MessageValues
      {
         get { return this.MessageValues; }
      }

      uint[] ComAccess.IRpDiagnosisEventArgs.GetMessageIdentification()
      {
         return this.GetMessageIdentification();
      }

      #endregion

   }
}
