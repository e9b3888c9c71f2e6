using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Common exception for all torneTec HIL Software exceptions
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class DSErrorCodeException : Exception
    {
        /// <summary>
        /// These fields are kept in sync with the serialization constructor and GetObjectData under
        /// the keys "ErrorCode" and "ModuleName".
        /// </summary>
        private int errorCode;
        private string moduleName;

        /// <summary>
        /// The torneTec error code.
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        /// <summary>
        /// The name of the module signaling the error.
        /// </summary>
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        /// <summary>
        /// DSErrorCodeException empty constructor
        /// </summary>
        public DSErrorCodeException()
        {
            // Zero and an empty module name mean "unknown", which matches how CreateMessageText
            // treats them.
            errorCode = 0;
            moduleName = string.Empty;
        }

        /// <summary>
        /// DSErrorCodeException constructor
        /// </summary>
        /// <param name="errorCode">ErrorCode</param>
        /// <param name="moduleName">The module name processing the error</param>
        public DSErrorCodeException(int errorCode, string moduleName)
            : base(CreateMessageText(errorCode, moduleName))
        {
            // The message is built in the base call before these fields are set, so it reflects
            // the constructor arguments, not later property changes.
            this.errorCode = errorCode;
            this.moduleName = moduleName;
        }

        /// <summary>
        /// DSErrorCodeException constructor
        /// </summary>
        /// <param name="message"></param>
        public DSErrorCodeException(string message)
            : base(message)
        {
            errorCode = 0;
            moduleName = string.Empty;
        }

        /// <summary>
        /// DSErrorCodeException constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public DSErrorCodeException(string message, Exception inner)
            : base(message, inner)
        {
            errorCode = 0;
            moduleName = string.Empty;
        }

        /// <summary>
        /// DSErrorCodeException constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DSErrorCodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key names must match those written in GetObjectData, or deserialization throws
            // for a missing entry.
            errorCode = info.GetInt32("ErrorCode");
            moduleName = info.GetString("ModuleName");
        }

        /// <summary>
        /// DSErrorCodeException ISerializable member
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The custom fields are added before the base data, and both use the same
            // SerializationInfo.
            info.AddValue("ErrorCode", errorCode);
            info.AddValue("ModuleName", moduleName);
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Helper function to retrieve the standard error message.
        /// </summary>
        /// <param name="errorCode">The torneTec error code.</param>
        /// <param name="moduleName">The module name processing the error</param>
        private static string CreateMessageText(int errorCode, string moduleName)
        {
            // If both code AND module are emepty: "An internal error occured...", otherwise specific messages
            if ((errorCode == 0) && (string.IsNullOrEmpty(moduleName)))
                return "An internal error occured in an unspecified module. The error code is unknown.";
            // A code of 0 means "unknown", so it is never printed. For example, (0, "Dsp") gives:
            // module "Dsp", error code unknown.
            if (errorCode == 0)
                return String.Format("An internal error occured in module \"{0}\". The torneTec error code is unknown.", moduleName);
            // Null and empty module names are treated alike, as an unspecified module.
            if (string.IsNullOrEmpty(moduleName))
                return String.Format("An internal error occured in an unspecified module. The torneTec error code is {0}.", errorCode);
            return String.Format("An internal error occured in module \"{0}\". The torneTec error code is {1}.", moduleName, errorCode);
        }
    }
}
