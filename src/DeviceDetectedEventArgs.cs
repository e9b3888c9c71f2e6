using System.Runtime.InteropServices;
using ComAccess = torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DeviceListProvider
{
   /// <summary>
   /// Represents event data containing handle of a device.
   /// </summary>
   [ComVisible(true), Guid("3245ADFE-8EF7-44a4-A6DE-49209C7610BD"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComAccess.IDeviceDetectedEventArgs))]
   public class DeviceDetectedEventArgs : System.EventArgs, ComAccess.IDeviceDetectedEventArgs
   {
      /// <summary>
      /// The handle is held, not owned; this class never disposes it.
      /// </summary>
      private ICommonDeviceHandle deviceHandle;

      /// <summary>
      /// Initializes a new instance of the DeviceDetectedEventArgs
      /// </summary>
      /// <param name="deviceHandle">The handle of the detected device</param>
      public DeviceDetectedEventArgs(ICommonDeviceHandle deviceHandle)
      {
         this.deviceHandle = deviceHandle;
      }

      /// <summary>
      /// Handle to the detected device.
      /// </summary>
      public ICommonDeviceHandle DeviceHandle
      {
         get { return deviceHandle; }
      }

      #region IDeviceDetectedEventArgs Members

      /// <summary>
      /// COM clients get the handle only if it also implements the COM handle interface; otherwise
      /// they get null.
      /// </summary>
      object ComAccess.IDeviceDetectedEventArgs.DeviceHandle
      {
         get { return this.DeviceHandle as ComAccess.ICommonDeviceHandle; }
      }

      #endregion


   }
}
