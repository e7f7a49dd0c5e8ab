using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Agilent.Velmevio.Apps.Remote.Exceptions;
using Agilent.Velmevio.Apps.Remote.StandIn;
using Xunit;

namespace Agilent.Velmevio.Apps.Remote.Tests
{
    /// <summary>
    /// Registers the remoting channel on port 9944 once for all the client tests.
    /// </summary>
    public class ChannelFixture
    {
        /// <summary>
        /// xUnit builds a class fixture once, and a second channel on the same port could not be
        /// registered, so this is not done per test.
        /// </summary>
        public ChannelFixture()
        {
            Program.RegisterChannel(9944);
        }
    }

    /// <summary>
    /// One test for each use a client makes of the library, then the error paths they rest on.
    /// Each test serves a fresh stand-in engine as "RemoteManager" and reaches it only as a client
    /// does, through RemoteUtilities.GetRemoteTestEngine("127.0.0.1") and a RemoteClientEventSink.
    /// </summary>
    public class RemoteClientTests : IClassFixture<ChannelFixture>, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// xUnit creates one instance per test, so this initializer gives every test its own engine
        /// with tests 1, 2 and 3.
        /// </summary>
        private readonly TestEngine mHost = new TestEngine(new int[] { 1, 2, 3 });
        private readonly ITestEngine mEngine;
        private readonly RemoteClientEventSink mSink;

        #endregion

        public RemoteClientTests(ChannelFixture channel)
        {
            RemotingServices.Marshal(mHost, "RemoteManager");
            mEngine = RemoteUtilities.GetRemoteTestEngine("127.0.0.1");
            mSink = new RemoteClientEventSink(mEngine, null);
        }

        public void Dispose()
        {
            RemotingServices.Disconnect(mHost);
        }

        #region Tests

        [Fact]
        public void ConnectAndDriveTheEngine()
        {
            Assert.Equal("Stand-in test engine", mEngine.ApplicationName);
            Assert.Equal(typeof(ITestEngine).Assembly.GetName().Version, mEngine.RemoteInterfaceVersion);
            Assert.Equal(new int[] { 1, 2, 3 }, mEngine.AvailableTests);
            mEngine.SetConfig("Limit", "10");
            Assert.Equal("10", mEngine.GetConfig("Limit"));

            // Every prompt suppressed: the run completes with a failed result and keeps the prompts.
            mEngine.RemoteUserConnectionPromptAction = CustomPromptAction.ConvertToRemoteUserMessage;
            // 2 trials of tests 1 and 2 give 4 trials, each raising a suppressed connection prompt
            // and a suppressed data prompt, hence 8 kept messages, with index 1 the data prompt of
            // test 1. A suppressed data prompt comes back with no typed value, so the value is NaN
            // and, with Limit 10, the margin (10 - NaN) / 10 * 100 is NaN and the result fails.
            mEngine.RemoteUserSignalCheckFailAction = CustomPromptAction.AutoRespond;
            mEngine.SuppressSimpleMessages = true;
            mEngine.SuppressDataInputMessages = true;
            mEngine.NumTrialsToRun = 2;
            mEngine.RunTestList("1,2");
            Assert.False(mEngine.Running);
            // The run has ended, so Stop finds nothing running and returns false.
            Assert.False(mEngine.Stop());
            Assert.Equal(8, mEngine.SuppressedAppMessages.Length);
            Assert.Equal("Enter the measured value for test 1", mEngine.SuppressedAppMessages[1].Message);
            Assert.False(mEngine.GetWorstResult(2).Passed);
            Assert.Null(mEngine.GetWorstResult(3));
            Assert.Contains("TestID=\"2\"", mEngine.ResultsXML);

            mEngine.ExistingResultsAction = ExistingResultsAction.Replace;
            // Replace clears all results before the run, so only test 3 remains.
            mEngine.RunSingleTest(3);
            Assert.Null(mEngine.GetWorstResult(1));
            mEngine.ClearAllResults();
            Assert.Equal(string.Empty, mEngine.ResultsXML);

            string path = Path.GetTempFileName();
            File.WriteAllText(path, "remote file");
            using (FileStream file = mEngine.GetRemoteFile(path))
            {
                // 11 is the byte count of "remote file", written as UTF-8 without a byte order
                // mark.
                Assert.Equal(11, file.Length);
            }
            Assert.Null(mEngine.GetRemoteFile(path + ".missing"));
        }

        [Fact]
        public void PingFindsTheEngineUntilItIsGone()
        {
            Assert.True(mSink.PingServer(false));
            RemotingServices.Disconnect(mHost);
            // After the engine is disconnected, PingServer reports false instead of throwing.
            Assert.False(mSink.PingServer(false));
        }

        [Fact]
        public void MessagesAreAnsweredOnTheOwnersThread()
        {
            // The owner form needs a running message loop on an STA thread; the test waits for
            // Load so the form exists before anything is invoked on it.
            ManualResetEvent ready = new ManualResetEvent(false);
            Form owner = new Form();
            owner.Load += delegate { ready.Set(); };
            Thread ui = new Thread(() => Application.Run(owner));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();

            int handlerThread = 0;
            using (RemoteClientEventSink sink = new RemoteClientEventSink(mEngine, owner))
            {
                // A redirect that failed while the engine was gone is taken again once it is back.
                RemotingServices.Disconnect(mHost);
                // With the engine gone the redirect throws; after the same host is served again,
                // setting it once more must succeed.
                Assert.Throws<RemotingException>(() => sink.RedirectAppMessagesToClient = true);
                RemotingServices.Marshal(mHost, "RemoteManager");
                sink.RedirectAppMessagesToClient = true;
                sink.CustomAppMessageHandler = args =>
                {
                    handlerThread = Thread.CurrentThread.ManagedThreadId;
                    return DialogResult.OK;
                };
                mEngine.RemoteUserConnectionPromptAction = CustomPromptAction.ConvertToRemoteUserMessage;
                mEngine.SuppressDataInputMessages = true;
                mEngine.RemoteUserSignalCheckFailAction = CustomPromptAction.AutoRespond;
                // Only the connection prompt reaches the handler: data prompts are suppressed and
                // the failed signal check is auto-answered, so the run still stores a result.
                mEngine.RunSingleTest(1);
            }
            // Closing the form on its own thread ends Application.Run, which lets Join return.
            owner.Invoke(new MethodInvoker(owner.Close));
            ui.Join();

            Assert.Equal(ui.ManagedThreadId, handlerThread);
            Assert.NotNull(mEngine.GetWorstResult(1));
        }

        /// <summary>
        /// The run is started on another thread and blocks on the data prompt while this thread
        /// finds the dialog and answers it, first with OK and then with Enter.
        /// </summary>
        [Fact(Timeout = 30000)]
        public async Task DataPromptsReturnTheTypedValue()
        {
            Task run = RunUntilDataPrompt(1);
            DataInputDlg dialog = WaitForDialog();
            Assert.Equal("Enter the measured value for test 1", dialog.Instructions);
            dialog.Invoke(new MethodInvoker(() =>
            {
                dialog.Controls["txtUserData"].Text = "4.5";
                ((Button) dialog.Controls["btnOK"]).PerformClick();
            }));
            await run;
            Assert.Equal(4.5, mEngine.GetWorstResult(1).ActualValue);

            run = RunUntilDataPrompt(2);
            dialog = WaitForDialog();
            dialog.Invoke(new MethodInvoker(() =>
            {
                Control text = dialog.Controls["txtUserData"];
                text.Text = "7";
                // OnKeyPress is protected, so it is reached by reflection to send Enter ('\r') as
                // a keyboard would.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(text, new object[] { new KeyPressEventArgs('\r') });
            }));
            await run;
            Assert.Equal(7, mEngine.GetWorstResult(2).ActualValue);
        }

        [Fact(Timeout = 30000)]
        public async Task StoppingTheRunCancelsTheOpenDataPrompt()
        {
            Task run = RunUntilDataPrompt(1);
            DataInputDlg dialog = WaitForDialog();
            // Stop returns true only while a run is in progress, which the open dialog ensures
            // here.
            Assert.True(mEngine.Stop());
            await Assert.ThrowsAsync<TestCancelledException>(() => run);
            Assert.DoesNotContain(dialog, Application.OpenForms.Cast<Form>());
        }

        [Fact]
        public void EngineNotificationsReachTheHandlers()
        {
            int[] tests = null;
            int changes = 0;
            int closings = 0;
            // Setting a handler again replaces it: each notification still arrives once.
            for (int i = 0; i < 2; i++)
            {
                mSink.TestListChangedHandler = ids => { tests = ids; changes++; };
                mSink.AppClosingHandler = () => closings++;
            }

            mHost.ChangeAvailableTests(new int[] { 4, 5 });
            mHost.CloseApplication();

            Assert.Equal(new int[] { 4, 5 }, tests);
            Assert.Equal(1, changes);
            Assert.Equal(1, closings);
        }

        [Fact]
        public void ClientsAnswerValidationWithTheirAddresses()
        {
            // Console output is process-wide, so it is restored in finally even when the assertion
            // fails.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Assert.Throws<TestCancelledException>(() => mEngine.RunSingleTest(1));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Client: " + RemoteUtilities.GetIpAddress(), printed.ToString());
        }

        [Fact]
        public void DisposeTakesTheSinkOffTheEngine()
        {
            bool called = false;
            mSink.TestListChangedHandler = ids => called = true;
            mSink.AppClosingHandler = () => called = true;

            mSink.Dispose();
            // A second Dispose must not throw.
            mSink.Dispose();
            mHost.ChangeAvailableTests(new int[] { 4 });
            mHost.CloseApplication();

            // Neither handler runs once the sink is off the engine, and ping no longer succeeds.
            Assert.False(called);
            Assert.False(mSink.PingServer(false));
        }

        [Fact]
        public void EngineErrorsArriveWithTheirTypeAndCode()
        {
            AssertError<InvalidConfigNameException>(0, () => mEngine.GetConfig("Unknown"));
            AssertError<InvalidConfigValueException>(0, () => mEngine.SetConfig("Limit", "high"));
            // All IDs are checked before anything runs, so 9 rejects the whole list and test 1
            // does not run.
            AssertError<TestNotAvailableException>(12, () => mEngine.RunTestList("1,9"));

            mSink.RedirectAppMessagesToClient = true;
            // Answering the connection prompt with Cancel ends the run with code 12.
            mSink.CustomAppMessageHandler = args => DialogResult.Cancel;
            mEngine.RemoteUserConnectionPromptAction = CustomPromptAction.ConvertToRemoteUserMessage;
            AssertError<TestCancelledException>(12, () => mEngine.RunSingleTest(1));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Starts a run of the test that answers its connection prompt at once and opens the
        /// data prompt on this client.
        /// </summary>
        private Task RunUntilDataPrompt(int testId)
        {
            mSink.RedirectAppMessagesToClient = true;
            mEngine.RemoteUserConnectionPromptAction = CustomPromptAction.AutoRespond;
            // Task.Run keeps the test thread free to find and answer the dialog while the remote
            // call blocks.
            return Task.Run(() => mEngine.RunSingleTest(testId));
        }

        private static void AssertError<T>(int code, Action call) where T : RemoteException
        {
            T error = Assert.Throws<T>(call);
            // A non-empty message keeps the code check from passing on a bare code prefix.
            Assert.NotEmpty(error.Message);
            Assert.Equal(code + ", " + error.Message, error.SCPIErrorMessage);
        }

        private static DataInputDlg WaitForDialog()
        {
            // 200 tries at 50 ms give up after about 10 seconds; a dialog can be listed before it
            // is visible, so visibility is checked as well.
            for (int i = 0; i < 200; i++)
            {
                DataInputDlg dialog = Application.OpenForms.OfType<DataInputDlg>().FirstOrDefault();
                if (dialog != null && dialog.Visible)
                {
                    return dialog;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No data prompt opened.");
        }

        #endregion
    }
}
