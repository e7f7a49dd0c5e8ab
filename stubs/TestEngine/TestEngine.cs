// Stand-in for the instrument's test application: it runs no real measurement. Each "measured"
// value is the one the remote user types at the engine's data prompt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.Velmevio.Apps.Remote.Exceptions;

namespace Agilent.Velmevio.Apps.Remote.StandIn
{
    /// <summary>
    /// Stand-in test engine served to remote clients as "RemoteManager". Its runs prompt the
    /// remote user and build each result from the value typed in answer.
    /// </summary>
    public class TestEngine : MarshalByRefObject, ITestEngine
    {
        #region Member Variables

        private int[] mAvailableTests;
        private long mNumTrialsToRun = 1;
        private CustomPromptAction mConnectionPromptAction;
        private CustomPromptAction mSignalCheckFailAction;
        private bool mSuppressSimpleMessages;
        private bool mSuppressDataInputMessages;
        private ExistingResultsAction mExistingResultsAction;
        private readonly List<AppMessageEventArgs> mSuppressedMessages = new List<AppMessageEventArgs>();
        private readonly List<MeasurementResult> mResults = new List<MeasurementResult>();
        private readonly Dictionary<string, string> mConfig = new Dictionary<string, string>();
        private volatile bool mRunning;
        private volatile bool mStopRequested;
        private AppMessageEventArgs mResponse;

        #endregion

        /// <summary>
        /// Creates the engine with the given test IDs available.
        /// </summary>
        public TestEngine(int[] availableTests)
        {
            mAvailableTests = availableTests;
        }

        #region Events

        public event StringVoidRemoteDelegate ValidateClientsEvent;
        public event VoidStringRemoteDelegate PingEvent;
        public event VoidAppMessageEventArgsRemoteDelegate AppMessageEvent;
        public event TestListChangedEventHandler TestListChangedEvent;
        public event RunStoppingEventHandler RunStoppingEvent;
        public event AppClosingEventHandler AppClosingEvent;

        #endregion

        #region Properties

        public Version RemoteInterfaceVersion
        {
            get { return typeof(ITestEngine).Assembly.GetName().Version; }
        }

        public string ApplicationName
        {
            get { return "Stand-in test engine"; }
        }

        public long NumTrialsToRun
        {
            get { return mNumTrialsToRun; }
            set { mNumTrialsToRun = value; }
        }

        public int[] AvailableTests
        {
            get { return mAvailableTests; }
        }

        public bool Running
        {
            get { return mRunning; }
        }

        public CustomPromptAction RemoteUserConnectionPromptAction
        {
            get { return mConnectionPromptAction; }
            set { mConnectionPromptAction = value; }
        }

        public CustomPromptAction RemoteUserSignalCheckFailAction
        {
            get { return mSignalCheckFailAction; }
            set { mSignalCheckFailAction = value; }
        }

        public bool SuppressSimpleMessages
        {
            get { return mSuppressSimpleMessages; }
            set { mSuppressSimpleMessages = value; }
        }

        public bool SuppressDataInputMessages
        {
            get { return mSuppressDataInputMessages; }
            set { mSuppressDataInputMessages = value; }
        }

        public AppMessageEventArgs[] SuppressedAppMessages
        {
            get { return mSuppressedMessages.ToArray(); }
        }

        public string ResultsXML
        {
            get { return string.Concat(mResults.Select(r => r.ResultXML)); }
        }

        public ExistingResultsAction ExistingResultsAction
        {
            get { return mExistingResultsAction; }
            set { mExistingResultsAction = value; }
        }

        #endregion

        #region Settings

        public string GetConfig(string configName)
        {
            string value;
            if (!mConfig.TryGetValue(configName, out value))
            {
                throw new InvalidConfigNameException("Unknown setting: " + configName);
            }
            return value;
        }

        public void SetConfig(string configName, string configValue)
        {
            double limit;
            if (configName == "Limit" && !double.TryParse(configValue, NumberStyles.Float, CultureInfo.InvariantCulture, out limit))
            {
                throw new InvalidConfigValueException("Limit must be a number: " + configValue);
            }
            mConfig[configName] = configValue;
        }

        #endregion

        #region Runs

        public void RunSingleTest(int ID)
        {
            RunTestList(ID.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs each listed test NumTrialsToRun times: a connection prompt, then a data prompt
        /// whose typed value becomes the result.
        /// </summary>
        public void RunTestList(string commaSeparatedTestIds)
        {
            List<int> ids = new List<int>();
            foreach (string text in commaSeparatedTestIds.Split(','))
            {
                int id;
                if (!int.TryParse(text.Trim(), out id) || !mAvailableTests.Contains(id))
                {
                    throw new TestNotAvailableException("Test not available: " + text.Trim());
                }
                ids.Add(id);
            }
            if (mExistingResultsAction == ExistingResultsAction.Replace)
            {
                ClearAllResults();
            }

            mStopRequested = false;
            mRunning = true;
            try
            {
                if (ValidateClientsEvent != null)
                {
                    foreach (StringVoidRemoteDelegate client in ValidateClientsEvent.GetInvocationList())
                    {
                        Console.WriteLine("Client: " + client());
                    }
                }
                foreach (int id in ids)
                {
                    for (long trial = 0; trial < Math.Max(1, mNumTrialsToRun); trial++)
                    {
                        RunTrial(id);
                    }
                }
            }
            finally
            {
                mRunning = false;
                RaiseRunStopping();
            }
        }

        public bool Stop()
        {
            if (!mRunning)
            {
                return false;
            }
            mStopRequested = true;
            RaiseRunStopping();
            return true;
        }

        public void ReceiveRemoteResponse(AppMessageEventArgs args)
        {
            mResponse = args;
        }

        public void Ping()
        {
            if (PingEvent != null)
            {
                PingEvent(ApplicationName);
            }
        }

        #endregion

        #region Results

        public FileStream GetRemoteFile(string RemoteFilename)
        {
            return File.Exists(RemoteFilename) ? File.OpenRead(RemoteFilename) : null;
        }

        public MeasurementResult GetWorstResult(int TestID)
        {
            return mResults.Where(r => r.TestID == TestID).OrderBy(r => r.Margin).FirstOrDefault();
        }

        public void ClearAllResults()
        {
            mResults.Clear();
        }

        #endregion

        #region Console Actions

        /// <summary>
        /// Replaces the available tests and tells the clients.
        /// </summary>
        public void ChangeAvailableTests(int[] availableTests)
        {
            mAvailableTests = availableTests;
            if (TestListChangedEvent != null)
            {
                TestListChangedEvent(availableTests);
            }
        }

        /// <summary>
        /// Tells the clients that the application is closing.
        /// </summary>
        public void CloseApplication()
        {
            if (AppClosingEvent != null)
            {
                AppClosingEvent();
            }
        }

        #endregion

        /// <summary>
        /// Served for as long as the program runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Run Support

        private void RunTrial(int id)
        {
            CheckStop();
            Prompt(NewMessage("Connect the probe for test " + id, false), mConnectionPromptAction);
            CheckStop();
            AppMessageEventArgs answer = Raise(NewMessage("Enter the measured value for test " + id, true));
            CheckCancel(answer);

            double value;
            if (!double.TryParse(answer.Data, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                value = double.NaN;
                Prompt(NewMessage("No signal for test " + id, false), mSignalCheckFailAction);
            }

            string limitText;
            bool marginApplicable = mConfig.TryGetValue("Limit", out limitText);
            double margin = 0;
            bool passed = !double.IsNaN(value);
            if (marginApplicable)
            {
                double limit = double.Parse(limitText, CultureInfo.InvariantCulture);
                margin = (limit - value) / limit * 100;
                passed = margin >= 0;
            }
            string xml = new XElement("Result",
                new XAttribute("TestID", id), new XAttribute("ParameterName", "Test " + id),
                new XAttribute("ActualValue", value), new XAttribute("Margin", margin),
                new XAttribute("MarginApplicable", marginApplicable), new XAttribute("Passed", passed)).ToString();
            mResults.Add(new MeasurementResult(id, "Test " + id, value, margin, marginApplicable, passed, new string[0], xml));
        }

        private static AppMessageEventArgs NewMessage(string message, bool dataRequired)
        {
            AppMessageEventArgs args = new AppMessageEventArgs();
            args.Message = message;
            args.Caption = "Stand-in test engine";
            args.Buttons = MessageBoxButtons.OKCancel;
            args.Icon = MessageBoxIcon.Information;
            args.DefaultButton = MessageBoxDefaultButton.Button1;
            args.DataRequired = dataRequired;
            return args;
        }

        /// <summary>
        /// Handles a prompt the way the given action says.
        /// </summary>
        private void Prompt(AppMessageEventArgs args, CustomPromptAction action)
        {
            switch (action)
            {
                case CustomPromptAction.Abort:
                    throw new TestCancelledException("Aborted at: " + args.Message);
                case CustomPromptAction.DisplayOnScope:
                    Console.WriteLine(args.Message);
                    break;
                case CustomPromptAction.ConvertToRemoteUserMessage:
                    CheckCancel(Raise(args));
                    break;
            }
        }

        /// <summary>
        /// Raises a message to the clients, or keeps it when its kind is suppressed, and returns
        /// the answer that came back through ReceiveRemoteResponse.
        /// </summary>
        private AppMessageEventArgs Raise(AppMessageEventArgs args)
        {
            if (args.DataRequired ? mSuppressDataInputMessages : mSuppressSimpleMessages)
            {
                mSuppressedMessages.Add(args);
                if (!args.DataRequired)
                {
                    args.Response = DialogResult.OK;
                }
                return args;
            }
            mResponse = null;
            if (AppMessageEvent != null)
            {
                AppMessageEvent(args);
            }
            return mResponse ?? args;
        }

        private static void CheckCancel(AppMessageEventArgs answer)
        {
            if (answer.Response == DialogResult.Cancel)
            {
                throw new TestCancelledException("Cancelled at: " + answer.Message);
            }
        }

        private void CheckStop()
        {
            if (mStopRequested)
            {
                throw new TestCancelledException("Run stopped");
            }
        }

        private void RaiseRunStopping()
        {
            if (RunStoppingEvent != null)
            {
                RunStoppingEvent();
            }
        }

        #endregion
    }
}
