// Stand-in for the instrument's test application: it runs no real measurement. It serves one
// TestEngine to remote clients and takes test-list changes and "quit" from its console.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace Agilent.Velmevio.Apps.Remote.StandIn
{
    /// <summary>
    /// Starts the stand-in engine: "TestEngine.exe 1 2 3" makes tests 1, 2 and 3 available.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            TestEngine engine = new TestEngine(Array.ConvertAll(args, int.Parse));
            RegisterChannel(9944);
            RemotingServices.Marshal(engine, "RemoteManager");
            Console.WriteLine("Stand-in test engine listening on port 9944. Type test IDs (1,2,3) or quit.");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    engine.CloseApplication();
                    return;
                }
                try
                {
                    engine.ChangeAvailableTests(Array.ConvertAll(line.Split(','), s => int.Parse(s.Trim())));
                }
                catch (FormatException)
                {
                    Console.WriteLine("Type test IDs separated by commas, or quit.");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Registers a TCP channel on the port, taking in the clients' callback delegates and sinks.
        /// </summary>
        public static void RegisterChannel(int port)
        {
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            Hashtable properties = new Hashtable();
            properties["port"] = port;
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, provider), false);
        }
    }
}
