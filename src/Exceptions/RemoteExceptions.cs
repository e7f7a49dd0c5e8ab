using System;

namespace Agilent.Velmevio.Apps.Remote.Exceptions
{

    /// <summary>
    /// Remoting exceptions
    /// </summary>
	[Serializable()]
	public class RemoteException : System.Exception
	{
        /// <summary>
        /// Error code placed in front of Message by SCPIErrorMessage; copied from mMyErrorCode when
        /// a constructor runs.
        /// </summary>
        private int mInternalErrorCode;

        /// <summary>
        /// Base error code that you should set if you implement a custom exception
        /// </summary>
        protected virtual int mMyErrorCode
        {
            get { return 0; }
        }

        /// <summary>
        /// Every constructor calls this, so SCPIErrorMessage always reflects the most derived
        /// override.
        /// </summary>
        private void mSetErrorCode()
        {
            mInternalErrorCode = mMyErrorCode;
        }


        /// <summary>
        /// Just the default constructor
        /// </summary>
		public RemoteException() : base() 
		{
            // Calls a virtual member from the constructor, so an override runs before the derived
            // constructor body; overrides should return a constant.
            this.mSetErrorCode();
		}

		/// <summary>
		/// This protected constructor is needed for serialization.
		/// </summary>
		protected RemoteException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext context) : base(si,context) 
		{
            // The deserialization constructor recomputes the code from the override rather than
            // reading it from the stream.
            this.mSetErrorCode();
		}

		/// <summary>
        /// Construct RemoteException with message.
		/// </summary>
		/// <param name="message">Text to be set as exception message.</param>
		public RemoteException(string message) : base(message) 
		{
            this.mSetErrorCode();
		}

		/// <summary>
		/// Construct RemoteException with message and inner exception.
		/// </summary>
		/// <param name="message">Text to be set as exception message.</param>
		/// <param name="innerException">Inner exception that will be handled.</param>
		public RemoteException(string message, System.Exception innerException) : base(message, innerException) 
		{
            this.mSetErrorCode();
		}

        /// <summary>
        /// Get the error message formatted the way the scope SCPI error message formats its error messages
        /// </summary>
        public string SCPIErrorMessage
        {
            // With code 0 and message "Timeout" this yields "0, Timeout".
            get { return this.mInternalErrorCode + ", " + Message; }
        }
	}

    /// <summary>
    /// Does not override mMyErrorCode, so its SCPIErrorMessage begins with "0, ".
    /// </summary>
    [Serializable]
    public class InvalidSignalException : RemoteException
    {
        /// <summary>
        /// Just the default constructor
        /// </summary>
        public InvalidSignalException()
            : base()
        {
        }

        /// <summary>
        /// Deserialization constructor, required for the exception to be rebuilt across remoting.
        /// </summary>
        protected InvalidSignalException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext context)
            : base(si, context)
        {
        }
    } /* End of class InvalidSignalException */

}
