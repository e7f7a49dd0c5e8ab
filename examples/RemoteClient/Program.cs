/*
 * Connects to a test engine at the address in the first argument, runs the comma-separated test
 * IDs in the second, and prints the engine's name, interface version and tests. It then prints the
 * results XML and the worst result of each listed test. Its own TCP channel is registered before
 * connecting so the engine can call back into the RemoteClientEventSink, which is set up and
 * pinged before the run. A RemoteException from the run is printed and the results are still read;
 * after Enter the sink is disposed.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Agilent.Velmevio.Apps.Remote.Exceptions;

namespace Agilent.Velmevio.Apps.Remote.Example
{
    /// <summary>
    /// Example client: connects to a test engine, answers its prompts and prints the results.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: RemoteClient.exe <engine address> <test IDs, such as 1,2>");
                return;
            }

            // The engine calls back into this client, so it needs a channel of its own.
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            // Full is needed to take in the delegates and sink objects that arrive from the
            // engine; the default Low level does not allow them.
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            Hashtable properties = new Hashtable();
            // Port 0 lets the system choose a free port, so the client needs no fixed port of its
            // own.
            properties["port"] = 0;
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, provider), false);

            ITestEngine engine = RemoteUtilities.GetRemoteTestEngine(args[0]);
            Console.WriteLine("Engine: {0}, interface {1}, tests {2}", engine.ApplicationName,
                engine.RemoteInterfaceVersion, string.Join(",", engine.AvailableTests));

            RemoteClientEventSink sink = new RemoteClientEventSink(engine, null);
            sink.RedirectAppMessagesToClient = true;
            sink.TestListChangedHandler = ids => Console.WriteLine("Test list changed: " + string.Join(",", ids));
            sink.AppClosingHandler = () => Console.WriteLine("The engine's application is closing.");
            sink.PingServer(true);

            engine.RemoteUserConnectionPromptAction = CustomPromptAction.ConvertToRemoteUserMessage;
            try
            {
                engine.RunTestList(args[1]);
            }
            catch (RemoteException e)
            {
                Console.WriteLine("Engine error: " + e.SCPIErrorMessage);
            }

            Console.WriteLine(engine.ResultsXML);
            // int.Parse throws FormatException on an ID that is not a number; a test with no
            // result gives null and is skipped.
            foreach (string id in args[1].Split(','))
            {
                MeasurementResult result = engine.GetWorstResult(int.Parse(id));
                if (result != null)
                {
                    Console.WriteLine("Worst of test {0}: {1}, margin {2}, passed {3}", id, result.ActualValue,
                        result.Margin, result.Passed);
                }
            }

            Console.WriteLine("Press Enter to disconnect.");
            Console.ReadLine();
            try
            {
                // Taking the sink off the engine fails when the engine has already closed.
                sink.Dispose();
            }
            catch (RemoteException e)
            {
                Console.WriteLine("Engine error: " + e.SCPIErrorMessage);
            }
        }
    }
}
