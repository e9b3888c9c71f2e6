namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Defines constants identifying the type of a diagnosis message.
   /// </summary>
   public enum DiagnosisType
   {
      /// <summary>
      /// Defines that a diagnosis message was provided by a parent device
      /// </summary>
      FromParent,
      /// <summary>
      /// Defines that a diagnosis message was provided by a child device
      /// </summary>
      FromChild
   }
   /// <summary>
   /// Defines constants identifying the type of a diagnosis message.
   /// </summary>
   public enum DiagnosticTriggerStatus
   {
      /// <summary>
      /// Defines that a diagnosis message was triggered and was not acknowledged
      /// </summary>
      Triggered,
      /// <summary>
      /// Defines that a diagnosis message was triggered and was acknowledged
      /// </summary>
      Acknowledged
   }
}
