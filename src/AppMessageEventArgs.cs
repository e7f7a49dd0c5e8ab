using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
    /// Define parameters of a message passed to hosting client interface
    /// </summary>
    [Serializable()]
    [Category("Advanced Remote Messaging")]
    [Browsable(true)]
    public class AppMessageEventArgs
    {
        /// <summary>
        /// Plain fields in a Serializable class so the whole object is copied by value between host
        /// and client.
        /// </summary>
        private string mMessage;
        private string mCaption;
        private MessageBoxButtons mMbb;
        private MessageBoxIcon mMbi;
        private MessageBoxDefaultButton mMbdb;
        /// <summary>
        /// Filled in by the client and sent back; it holds the enum's default until then.
        /// </summary>
        private DialogResult mResponse;
        /// <summary>
        /// When true the client must also put its answer in Data, not only a button in Response.
        /// </summary>
        private bool mDataRequired;
        /// <summary>
        /// Meaningful only when DataRequired is true; stays null otherwise.
        /// </summary>
        private string mData;

        /// <summary>
        /// The message to display to the hosting client
        /// </summary>
        public string Message
        {
            get { return mMessage; }
            // Setters are hidden from designers so clients see the prompt's display fields as
            // read-only.
            [Browsable(false)]
            set { mMessage = value; }
        }

        /// <summary>
        /// The caption for the messagebox to be displayed on the hosting client
        /// </summary>
        public string Caption
        {
            get { return mCaption; }
            [Browsable(false)]
            set { mCaption = value; }
        }

        /// <summary>
        /// the MessageBoxButtons desired to display on the hosting client
        /// </summary>
        public MessageBoxButtons Buttons
        {
            get { return mMbb; }
            [Browsable(false)]
            set { mMbb = value; }
        }

        /// <summary>
        /// The MessageBoxIcon to display on the hosting client
        /// </summary>
        public MessageBoxIcon Icon
        {
            get { return mMbi; }
            [Browsable(false)]
            set { mMbi = value; }
        }

        /// <summary>
        /// The Default Button to display on the hosting client
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            get { return mMbdb; }
            [Browsable(false)]
            set { mMbdb = value; }
        }

        /// <summary>
        /// This is the button the user chose to a message box spawned on the hosting client
        /// </summary>
        [Browsable(false)]
        public DialogResult Response
        {
            // Set by the receiving client, then the object goes back to the engine.
            get { return mResponse; }
            set { mResponse = value; }
        }

        /// <summary>
        /// Notify if data should be returned by the hosting client
        /// </summary>
        [Browsable(false)]
        public bool DataRequired
        {
            get { return mDataRequired; }
            set { mDataRequired = value; }
        }

        /// <summary>
        /// If DataRequired is true then this is the data returned by the hosting client
        /// </summary>
        [Browsable(false)]
        public string Data
        {
            get { return mData; }
            set { mData = value; }
        }
    } /* End of class AppMessageEventArgs */
}
