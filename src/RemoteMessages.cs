using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
    /// Remoting callback delegates are hidden from designers with Browsable(false).
    /// </summary>
    [Browsable(false)]
    public delegate string StringVoidRemoteDelegate();

    [Browsable(false)]
    public delegate void VoidStringRemoteDelegate(string appName);

    /// <summary>
    /// Carries the prompt the engine raises so the client can answer it through
    /// ReceiveRemoteResponse.
    /// </summary>
    [Browsable(false)]
    public delegate void VoidAppMessageEventArgsRemoteDelegate(AppMessageEventArgs args);

    /// <summary>
    /// Delegate defining the params for a remote app messge
    /// </summary>
    [Browsable(true)]
    [Category("Remote Events")]
    public delegate DialogResult CustomAppMessageEventHandler(AppMessageEventArgs args);


    /// <summary>
    /// Delegate for the list of tests are found during a test application's initialization
    /// </summary>
    [Browsable(true)]
    [Category("Remote Events")]
    public delegate void TestListChangedEventHandler(int[] availableTestIds);

    /// <summary>
    /// Hidden from designers, unlike the app-closing event below.
    /// </summary>
    [Browsable(false)]
    public delegate void RunStoppingEventHandler();

    /// <summary>
    /// Browsable and categorised like the message and test-list handlers.
    /// </summary>
    [Browsable(true)]
    [Category("Remote Events")]
    public delegate void AppClosingEventHandler();

    /// <summary>
    /// Action to take if a remote user message is supposed to appear
    /// </summary>
    public enum CustomPromptAction
    {
        /// <summary>
        /// Abort the test application
        /// </summary>
        Abort,

        /// <summary>
        /// Auto respond to the message, simulating the Ok or Cancel button
        /// </summary>
        AutoRespond,

        /// <summary>
        /// Remap the message as a remote user message on the calling client
        /// </summary>
        ConvertToRemoteUserMessage,

        /// <summary>
        /// Display the message on the scope's display
        /// </summary>
        DisplayOnScope,
    }

    /// <summary>
    /// Action to take to the measurement results list if there are existing results in the list when RunTestList is called
    /// </summary>
    public enum ExistingResultsAction
    {
        /// <summary>
        /// Append results to the existing list
        /// </summary>
        Append,

        /// <summary>
        /// Erase the existing result list and start over
        /// </summary>
        Replace,
    }

}
