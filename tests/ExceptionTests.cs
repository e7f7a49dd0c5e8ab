/*
 * Checks, for each listed RemoteException type, that SCPIErrorMessage is its code, a comma and a
 * space, then its message. It also checks that a BinaryFormatter round trip, the binary
 * serialization the remoting channel uses, gives an object of the same type with the same
 * SCPIErrorMessage.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Agilent.Velmevio.Apps.Remote.Exceptions;
using Xunit;

namespace Agilent.Velmevio.Apps.Remote.Tests
{
    /// <summary>
    /// The error code rule that every RemoteException type rests on, before and after the
    /// serialization that remoting applies to it.
    /// </summary>
    public class ExceptionTests
    {
        #region Tests

        [Fact]
        public void EachTypeGivesItsCodeAndKeepsItAcrossSerialization()
        {
            // Each pair is an exception and the code it must report: seven types give 0,
            // InvalidConfigurationException gives 10 and the two test exceptions give 12, so
            // TestCancelledException("m") must read "12, m".
            var cases = new Tuple<RemoteException, int>[]
            {
                Tuple.Create((RemoteException) new ClientCallbackError("m"), 0),
                Tuple.Create((RemoteException) new InvalidConfigNameException("m"), 0),
                Tuple.Create((RemoteException) new InvalidConfigValueException("m"), 0),
                Tuple.Create((RemoteException) new ScopeCommunicationPathException("m"), 0),
                Tuple.Create((RemoteException) new TestEngineNotFoundException("m"), 0),
                Tuple.Create((RemoteException) new UserMessageResponseError("m"), 0),
                Tuple.Create((RemoteException) new InvalidSignalException(), 0),
                Tuple.Create((RemoteException) new InvalidConfigurationException("m"), 10),
                Tuple.Create((RemoteException) new TestCancelledException("m"), 12),
                Tuple.Create((RemoteException) new TestNotAvailableException("m"), 12),
            };
            foreach (var c in cases)
            {
                // Built from Message rather than the literal "m", so InvalidSignalException, made
                // without a message, is checked against whatever message it carries.
                string expected = c.Item2 + ", " + c.Item1.Message;
                Assert.Equal(expected, c.Item1.SCPIErrorMessage);

                var formatter = new BinaryFormatter();
                var stream = new MemoryStream();
                formatter.Serialize(stream, c.Item1);
                // Deserialize reads from the current position, which Serialize leaves at the end
                // of the stream.
                stream.Position = 0;
                var copy = (RemoteException) formatter.Deserialize(stream);
                // The exact type must survive, since the client tests catch the specific types.
                Assert.IsType(c.Item1.GetType(), copy);
                Assert.Equal(expected, copy.SCPIErrorMessage);
            }
        }

        #endregion
    }
}
