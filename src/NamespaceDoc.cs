using Agilent.Velmevio;
using System.Runtime.Remoting.Lifetime;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
	/// Agilent.Velmevio.Apps.Remote allows Velmevio user applications to be run remotely.
	/// </summary>
	/// <remarks>The base classes and interface here define the remoting layer between the host and client layers of the stack.
    /// </remarks>
    public class NamespaceDoc
    {
    }
}
