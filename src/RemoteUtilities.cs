/*
 * Gives clients a remoting proxy to a test engine and reports the local host's addresses.
 */
using System;
using System.Net;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
    /// Utility class for the Remote infrastructure.
    /// </summary>
	public class RemoteUtilities
	{
        public static ITestEngine GetRemoteTestEngine(string IPAddress)
        {
            // Activator.GetObject only builds a proxy for port 9944, so an unreachable host fails
            // on first use rather than here.
            return (ITestEngine) Activator.GetObject(typeof (ITestEngine), "tcp://" + IPAddress + ":9944/RemoteManager");
        }

        public static string GetIpAddress()
        {
            IPHostEntry hostIp = Dns.GetHostEntry(Dns.GetHostName());

            string s = Dns.GetHostName() + ": ";

            IPAddress[] ips = hostIp.AddressList;
            // Two addresses yield "host: a;b".
            for (int i = 0; i < ips.Length; i++)
            {
                if (i > 0)
                {
                    s = s + ";";
                }
                s = s + ips[i];
            }

            return s;
        }
	}
}
