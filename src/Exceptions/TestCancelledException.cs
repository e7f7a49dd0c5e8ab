/*
 * An exception type derived from RemoteException that replaces the error code the base reports.
 * Its four constructors add no state and pass their arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{
    [Serializable()]
    public class TestCancelledException : RemoteException
    {
        /// <summary>
        /// Every instance reports 0x0C, the same value TestNotAvailableException returns, so the
        /// code alone does not tell the two apart.
        /// </summary>
        protected override int mMyErrorCode
        {
            get
            {
                return 0x0C;
            }
        }

        #region constructors
        public TestCancelledException()
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, for example after crossing a remoting
        /// boundary.
        /// </summary>
        protected TestCancelledException(SerializationInfo si, StreamingContext context)
            : base(si, context)
        {
        }

        public TestCancelledException(string message)
            : base(message)
        {
        }

        public TestCancelledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
