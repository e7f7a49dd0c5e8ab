/*
 * An exception type derived from RemoteException, with the usual four constructors. None of them
 * add state; each passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class ScopeCommunicationPathException : RemoteException
    {

        #region constructors
        public ScopeCommunicationPathException()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected ScopeCommunicationPathException(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public ScopeCommunicationPathException(string message)
            : base(message)
        {
        }

        public ScopeCommunicationPathException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
