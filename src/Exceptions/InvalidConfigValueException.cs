/*
 * An exception type derived from RemoteException, with the usual four constructors. None of them
 * add state; each passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class InvalidConfigValueException : RemoteException
    {
        #region constructors
        public InvalidConfigValueException()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected InvalidConfigValueException(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public InvalidConfigValueException(string message)
            : base(message)
        {
        }

        public InvalidConfigValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

    }
}
