/*
 * An exception type derived from RemoteException that replaces the error code the base reports.
 * Its four constructors add no state and pass their arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class InvalidConfigurationException : RemoteException
    {
        /// <summary>
        /// Every instance reports 0x0A as its code, whichever constructor built it.
        /// </summary>
        protected override int mMyErrorCode
        {
            get
            {
                return 0x0A;
            }
        }
        
        #region constructors
        public InvalidConfigurationException()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected InvalidConfigurationException(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public InvalidConfigurationException(string message)
            : base(message)
        {
        }

        public InvalidConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
