/*
 * Receives callbacks from a remote test engine on the client side and passes them to local UI or
 * to handlers the caller supplies. The constructor subscribes to the engine's client-validation,
 * ping and run-stopping events. The properties add or remove the app-message, test-list and
 * app-closing subscriptions, and Dispose removes all of them. App messages are moved onto the
 * owner form's thread and answered by a message box, a custom handler or a DataInputDlg, and the
 * filled-in args go back through ReceiveRemoteResponse. PingServer shares mPingReply with
 * OnPingReply, and the input path shares mDataInputDlg with OnRunStopping.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Net.Sockets;
using Agilent.Velmevio.Apps.Remote.Exceptions;

namespace Agilent.Velmevio.Apps.Remote
{
    [Category("Advanced Remote Messaging")]
    [Browsable(true)]
    public class RemoteClientEventSink : MarshalByRefObject, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Engine proxy given at construction. Every property setter and Dispose dereference it
        /// without a null check.
        /// </summary>
        private ITestEngine mTestEngine = null;
        private bool mAlreadyDisposed = false;
        private TestListChangedEventHandler mTestListChangedHandler;
        private AppClosingEventHandler mAppClosing;
        private bool mRedirectAppMessagesToClient = false;
        private CustomAppMessageEventHandler mCustomAppMessageHandler;
        /// <summary>
        /// Non-null only while an input dialog is showing. OnRunStopping may read it while the UI
        /// thread is still blocked inside ShowDialog.
        /// </summary>
        private DataInputDlg mDataInputDlg = null;
        private Form mOwner;

        /// <summary>
        /// OnPingReply writes this when the engine answers. PingServer resets it to empty before
        /// each ping and counts any other value as a reply.
        /// </summary>
        private string mPingReply = null;

        #endregion

        #region Properties

        public bool RedirectAppMessagesToClient
        {
            get
            {
                return mRedirectAppMessagesToClient;
            }
            set
            {
                // Subscribes only on a real change. Adding the same handler twice would deliver
                // every message twice. The flag changes only once the engine has taken the change.
                if (mRedirectAppMessagesToClient != value)
                {
                    if (value)
                    {
                        try
                        {
                            // A SocketException here means the engine could not be reached. It is
                            // rethrown as TestEngineNotFoundException, and the flag keeps its old
                            // value.
                            mTestEngine.AppMessageEvent += new VoidAppMessageEventArgsRemoteDelegate(OnAppMessage);
                        }
                        catch (SocketException)
                        {
                            throw new TestEngineNotFoundException();
                        }
                    }
                    else
                    {
                        mTestEngine.AppMessageEvent -= new VoidAppMessageEventArgsRemoteDelegate(OnAppMessage);
                    }
                    mRedirectAppMessagesToClient = value;
                }
            }
        }

        /// <summary>
        /// When set, this replaces the standard message box for messages that need no typed input,
        /// and its return value becomes the response.
        /// </summary>
        public CustomAppMessageEventHandler CustomAppMessageHandler
        {
            get
            {
                return mCustomAppMessageHandler;
            }
            set
            {
                mCustomAppMessageHandler = value;
            }
        }

        public TestListChangedEventHandler TestListChangedHandler
        {
            get
            {
                return mTestListChangedHandler;
            }
            set
            {
                mTestListChangedHandler = value;
                // Setting null only unsubscribes. While any handler is set the sink stays
                // registered, and OnTestListChanged forwards to whichever handler is current.
                if(mTestListChangedHandler == null)
                {
                    mTestEngine.TestListChangedEvent -= new TestListChangedEventHandler(OnTestListChanged);
                }
                else
                {
                    // Taken off first, so that a handler set again does not subscribe the sink twice.
                    mTestEngine.TestListChangedEvent -= new TestListChangedEventHandler(OnTestListChanged);
                    mTestEngine.TestListChangedEvent += new TestListChangedEventHandler(OnTestListChanged);
                }
            }
        }

        public AppClosingEventHandler AppClosingHandler
        {
            get
            {
                return mAppClosing;
            }
            set
            {
                mAppClosing = value;
                if (mAppClosing == null)
                {
                    mTestEngine.AppClosingEvent -= new AppClosingEventHandler(OnApplicationClosing);
                }
                else
                {
                    // Taken off first, so that a handler set again does not subscribe the sink twice.
                    mTestEngine.AppClosingEvent -= new AppClosingEventHandler(OnApplicationClosing);
                    mTestEngine.AppClosingEvent += new AppClosingEventHandler(OnApplicationClosing);
                }
            }
        }

        #endregion

        /// <summary>
        /// Subscribes at once, so testEngine must not be null. Owner may be null; messages are then
        /// handled on the calling thread, and dialogs and message boxes get no owner window.
        /// </summary>
        public RemoteClientEventSink(ITestEngine testEngine, Form owner)
        {
            mOwner = owner;
            mTestEngine = testEngine;
            mTestEngine.ValidateClientsEvent += new StringVoidRemoteDelegate(OnValidateClients);
            mTestEngine.PingEvent += new VoidStringRemoteDelegate(OnPingReply);
            mTestEngine.RunStoppingEvent += new RunStoppingEventHandler(OnRunStopping);

        }

        #region IDisposable Members

        [Browsable(false)]
        ~RemoteClientEventSink()
        {
            // Passes false, so finalization never calls the remote engine and only marks the sink
            // disposed.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        [Browsable(false)]
        public override object InitializeLifetimeService()
        {
            // return null so that the object will live until GC'ed
            return null;
        }
        #endregion
        
        #region IScopeClientRemote Members

        /// <summary>
        /// Sends a ping and reports whether the engine called OnPingReply before Ping returned.
        /// Example: Ping succeeds but no callback arrives, so serverFound is true and replyReceived
        /// is false; with reportResult set, the user sees "Server found but callback failed."
        /// </summary>
        public bool PingServer(bool reportResult)
        {
            mPingReply = string.Empty;
            bool serverFound = false;
            bool replyReceived = false;
            try
            {
                mTestEngine.Ping();
                serverFound = true;
                // An empty reply counts as no reply, because empty is also the reset value.
                replyReceived = mPingReply != string.Empty;
            }
            catch(TestEngineNotFoundException)
            {
            }
            catch(SocketException)
            {
            }
            catch(RemotingException)
            {
            }

            if (reportResult)
            {
                if (replyReceived)
                {
                    MessageBox.Show(mPingReply);
                }
                else if(serverFound)
                {
                    MessageBox.Show("Server found but callback failed.");
                }
                else
                {
                    MessageBox.Show("Server not found.");
                }
            }

            return replyReceived;
        }

        public void OnAppMessage(AppMessageEventArgs args)
        {
            // Remote callbacks may arrive off the owner's UI thread. Invoke runs the handler on
            // that thread and blocks until it finishes, so the engine's call returns only after
            // the response has been sent.
            if (mOwner != null && mOwner.InvokeRequired)
            {
                VoidAppMessageEventArgsRemoteDelegate d;
                if (args.DataRequired)
                {
                    d = new VoidAppMessageEventArgsRemoteDelegate(InUIOnUserInputRequiredMessage);
                }
                else
                {
                    d = new VoidAppMessageEventArgsRemoteDelegate(InUIOnSimpleMessage);
                }
                mOwner.Invoke(d, args);
            }
            else
            {
                if (args.DataRequired)
                {
                    InUIOnUserInputRequiredMessage(args);
                }
                else
                {
                    InUIOnSimpleMessage(args);
                }
            }
        }
        [Browsable(false)]
        public string OnValidateClients()
        {
            // Answers the engine's client validation with the address from
            // RemoteUtilities.GetIpAddress.
            return RemoteUtilities.GetIpAddress();
        }
        [Browsable(false)]
        public void OnPingReply(string pingReply)
        {
            mPingReply = pingReply;
        }
        [Browsable(false)]
        public void OnTestListChanged(int[] availableTests)
        {
            if (TestListChangedHandler != null)
            {
                TestListChangedHandler(availableTests);
            }
        }
        [Browsable(false)]
        public void OnRunStopping()
        {
            // When a run stops, an open input dialog is cancelled so that its blocked ShowDialog
            // returns. The field is read once, since the dialog's thread clears it when it closes.
            DataInputDlg dialog = mDataInputDlg;
            if (dialog != null)
            {
                dialog.Cancel();
            }
        }
        [Browsable(false)]
        public void OnApplicationClosing()
        {
            if (AppClosingHandler != null)
            {
                AppClosingHandler();
            }
        }
        #endregion

        #region Dispose Support

        [Browsable(false)]
        protected virtual void Dispose(bool isDisposing)
        {
            // A second Dispose does nothing. The finally block marks the sink disposed even if
            // unsubscribing throws, so a failed Dispose is never retried.
            if (mAlreadyDisposed) return;
            try
            {
                if (isDisposing)
                {
                    try
                    {
                        mTestEngine.PingEvent -= new VoidStringRemoteDelegate(OnPingReply);
                        mTestEngine.AppMessageEvent -= new VoidAppMessageEventArgsRemoteDelegate(OnAppMessage);
                        mTestEngine.TestListChangedEvent -= new TestListChangedEventHandler(OnTestListChanged);
                        mTestEngine.RunStoppingEvent -= new RunStoppingEventHandler(OnRunStopping);
                        mTestEngine.ValidateClientsEvent -= new StringVoidRemoteDelegate(OnValidateClients);
                        mTestEngine.AppClosingEvent -= new AppClosingEventHandler(OnApplicationClosing);
                    }
                    catch
                    {
                        // Any exception raised while unsubscribing is replaced by
                        // TestEngineNotFoundException, and the original exception is discarded.
                        throw new TestEngineNotFoundException();
                    }
                }
            }
            finally
            {
                mAlreadyDisposed = true;
            }
        }
        
        #endregion

        #region Message Handling Support

        private void InUIOnUserInputRequiredMessage(AppMessageEventArgs args)
        {
            // Stored before ShowDialog so that OnRunStopping can cancel the dialog while this
            // thread is blocked.
            mDataInputDlg = new DataInputDlg();
            mDataInputDlg.Caption = args.Caption;
            mDataInputDlg.Instructions = args.Message;
            args.Response = mDataInputDlg.ShowDialog(mOwner);
            // Data holds the text box contents on OK, and is empty on Cancel.
            args.Data = mDataInputDlg.Data;
            mDataInputDlg.Dispose();
            mDataInputDlg = null;
            // The response goes back to the engine only after the dialog has closed, whether by
            // OK, Enter, Cancel or a stopped run.
            mTestEngine.ReceiveRemoteResponse(args);
        }

        private void InUIOnSimpleMessage(AppMessageEventArgs args)
        {
            if (CustomAppMessageHandler == null)
            {
                // The buttons, icon and default button come from the engine's args, and the button
                // the user clicks becomes the response.
                args.Response = MessageBox.Show(mOwner, args.Message, args.Caption, args.Buttons, args.Icon, args.DefaultButton);
            }
            else
            {
                args.Response = CustomAppMessageHandler.Invoke(args);
            }

            mTestEngine.ReceiveRemoteResponse(args);
        }

        #endregion

    }
}
