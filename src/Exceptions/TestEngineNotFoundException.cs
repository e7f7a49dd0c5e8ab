/*
 * An exception type derived from RemoteException, with the usual four constructors. None of them
 * add state; each passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class TestEngineNotFoundException : RemoteException
    {
        #region constructors
        public TestEngineNotFoundException()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected TestEngineNotFoundException(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public TestEngineNotFoundException(string message)
            : base(message)
        {
        }

        public TestEngineNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

    }
}
