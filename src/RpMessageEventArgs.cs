using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Represents information on triggered/acknowledged events that are reported to the OnRapidProEvent delegate.
   /// </summary>
   [Guid("AA3A5B35-5E2C-4aad-BABE-E353685D5CBB"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IRpMessageEventArgs))]
   public class RpMessageEventArgs : EventArgs, ComAccess.IRpMessageEventArgs
   {
      private string mText;
      private RpMessageData mValues;
      private Constants.RpMessageType mType;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="infoType">Defines the event reported.</param>
      /// <param name="infoMessage">Text message.</param>
      /// <param name="messageValues"> All data that was reported with the message been reported / acknowledged.</param>
      public RpMessageEventArgs(Constants.RpMessageType infoType, string infoMessage, RpMessageData messageValues)
      {
         // The message text is stored as passed and may be null.
         this.mText = infoMessage;
         this.mValues = messageValues;
         this.mType = infoType;
      }
      /// <summary>
      /// Returns the message that was reported.
      /// </summary>
      public string MessageText
      {
         get
         {
            return (this.mText);
         }
      }

      /// <summary>
      /// Returns the type of message.
      /// </summary>
      public Constants.RpMessageType MessageType
      {
         get
         {
            return (this.mType);
         }
      }

      /// <summary>
      /// Returns the values triggered or acknowledged with the message.
      /// </summary>
      public RpMessageData MessageValues
      {
         get
         {
            return (this.mValues);
         }
      }

      #region IRpMessageEventArgs Members

      RpMessageData ComAccess.IRpMessageEventArgs.MessageValues
      {
         get { return this.MessageValues; }
      }

      string ComAccess.IRpMessageEventArgs.MessageText
      {
         get { return this.MessageText; }
      }

      /// <summary>
      /// The COM getters only forward to the public properties, so both views always return the
      /// same data.
      /// </summary>
      [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
      Constants.RpMessageType ComAccess.IRpMessageEventArgs.MessageType
      {
         get { return this.MessageType; }
      }

      #endregion
   }
}
