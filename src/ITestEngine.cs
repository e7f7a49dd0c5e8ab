using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
    /// Test engine's public interface.
    /// </summary>
    public interface ITestEngine
    {
        /// <summary>
        /// Return the version of this object to the client.
        /// </summary>
        System.Version RemoteInterfaceVersion { get; }

        /// <summary>
        /// Return the name of the application
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// The number of trials this app will execute when the run button is clicked
        /// </summary>
        long NumTrialsToRun { get; set; }

        /// <summary>
        /// Determine all of the possible tests that can be run.
        /// Wait for this to complete before issuing the Run command.
        /// </summary>
        int[] AvailableTests { get; }

        /// <summary>
        /// Determine if a test is running.  True = yes, false = no
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// Set this to determine what action will be performed when the test app needs to prompt the user to connect the scope to the DUT
        /// </summary>
        CustomPromptAction RemoteUserConnectionPromptAction { get; set; }

        /// <summary>
        /// Set this to determine what action will be performed when the test app needs to prompt the user for some help with a signal being connected or generated
        /// </summary>
        CustomPromptAction RemoteUserSignalCheckFailAction { get; set; }

        /// <summary>
        /// Set this true to suppress the Ok message boxes
        /// </summary>
        bool SuppressSimpleMessages { get; set; }

        /// <summary>
        /// Set this true to suppress messagebox prompts that need fields to be completed or dialogs chosen
        /// </summary>
        bool SuppressDataInputMessages { get; set; }

        /// <summary>
        /// A list of MessageArgs for all suppressed message boxes so you can learn what options the hosting clients will see
        /// when you call dialogs with these suppressed
        /// </summary>
        AppMessageEventArgs[] SuppressedAppMessages { get; }

        /// <summary>
        /// the concatenated XML for all results obtained during the last run test engine call
        /// </summary>
        string ResultsXML { get; }

        /// <summary>
        /// set this to determine what action will be taken if there are existing results in the measurement result list when a
        /// RunTestList call is made on the test app
        /// </summary>
        ExistingResultsAction ExistingResultsAction { get; set; }

        /// <summary>
        /// Given a configuration name, query the application for its value
        /// </summary>
        /// <param name="configName">Configuration name to set</param>
        /// <returns>Returns the value of the test config</returns>
        string GetConfig(string configName);

        /// <summary>
        /// Set an app's config using the remoting interface
        /// </summary>
        /// <param name="configName">Config name to set</param>
        /// <param name="configValue">Value to assign to the config</param>
        void SetConfig(string configName, string configValue);

        /// <summary>
        /// Run a single test.
        /// </summary>
        /// <param name="ID">Test to run</param>
        void RunSingleTest(int ID);

        /// <summary>
        /// Run a number of tests.
        /// </summary>
        /// <param name="commaSeparatedTestIds">Test ID list in CSV string form</param>
        void RunTestList(string commaSeparatedTestIds);

        /// <summary>
        /// Stop the current test.  This function should return
        /// immediately. 
        /// </summary>
        /// <returns>Returns true if test was killed.</returns>
        bool Stop();

        /// <summary>
        /// Receive a remote response from a message box from a remote client
        /// </summary>
        /// <param name="args">the response</param>
        [Browsable(false)]
        void ReceiveRemoteResponse(AppMessageEventArgs args);

        /// <summary>
        /// Allows the user to read files from the host (instrument)
        /// </summary>
        /// <param name="RemoteFilename">File to read.  Example usage: GetRemoteFile("c:\foo\test.ini")</param>
        /// <returns>The stream of the retrieved file (possibly) Null if couldn't get it</returns>
        FileStream GetRemoteFile(string RemoteFilename);

        /// <summary>
        /// Returns the worst margin associated with a result for a particular test ID
        /// </summary>
        /// <param name="TestID">Test ID to parse results from</param>
        MeasurementResult GetWorstResult(int TestID);

        /// <summary>
        /// Clear out all results in the measurement results collection
        /// </summary>
        void ClearAllResults();

        /// <summary>
        /// The events below are raised on the host and reach the client across remoting, so handler
        /// types must be remotable.
        /// </summary>
        [Browsable(false)]
        event StringVoidRemoteDelegate ValidateClientsEvent;

        /// <summary>
        /// Receives an application name string as its argument.
        /// </summary>
        [Browsable(false)]
        event VoidStringRemoteDelegate PingEvent;

        /// <summary>
        /// Subscribers get the prompt data; the reply returns via ReceiveRemoteResponse, not as a
        /// return value.
        /// </summary>
        [Browsable(false)]
        event VoidAppMessageEventArgsRemoteDelegate AppMessageEvent;

        /// <summary>
        /// Supplies the test IDs found while the application initialises; AvailableTests should be
        /// read only after this.
        /// </summary>
        [Browsable(false)]
        event TestListChangedEventHandler TestListChangedEvent;

        /// <summary>
        /// Raised as a run stops; has no arguments, so results are read afterwards through
        /// ResultsXML or GetWorstResult.
        /// </summary>
        [Browsable(false)]
        event RunStoppingEventHandler RunStoppingEvent;

        /// <summary>
        /// After this fires the proxy is expected to stop answering.
        /// </summary>
        [Browsable(false)]
        event AppClosingEventHandler AppClosingEvent;

        /// <summary>
        /// Paired with PingEvent so a client can check the connection to the host.
        /// </summary>
        [Browsable(false)]
        void Ping();
    }
}
