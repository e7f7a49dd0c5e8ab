/*
 * An exception type derived from RemoteException, with the usual four constructors. None of them
 * add state; each passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class ClientCallbackError : RemoteException
    {

        #region constructors
        public ClientCallbackError()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected ClientCallbackError(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public ClientCallbackError(string message)
            : base(message)
        {
        }

        public ClientCallbackError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
