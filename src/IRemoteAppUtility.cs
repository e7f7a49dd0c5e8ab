using System;

namespace Agilent.Velmevio.Apps.Remote
{

    /// <summary>
    /// Maps between test names and test IDs for remote use.
    /// </summary>
    public interface IRemoteAppUtility
    {
        /// <summary>
        /// Get the name of this remoting utility
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Convert a string naming a particular item to an ID that can be run
        /// </summary>
        /// <param name="test"></param>
        int StringToTestID(string test);

        /// <summary>
        /// convert an ID to a string naming a particular item.
        /// </summary>
        /// <param name="testID">ID to convert</param>
        string TestIDToString(int testID);
    }
}
