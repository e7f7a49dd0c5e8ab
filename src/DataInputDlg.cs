/*
 * A modal prompt that shows a caption and instructions, takes one line of typed text, and hands it
 * back through Data after the form closes. Caption and Instructions must be set before showing it,
 * because the Load handler copies them into the title and label only once. OK, Enter and Cancel
 * all go through OnOK or OnCancel, which set DialogResult and close, and the FormClosing handler
 * then sets Data from that result. Cancel may be called from another thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.Velmevio.Apps.Remote
{
    public partial class DataInputDlg : Form
    {
        #region Members

        private string mInstructions;

        private string mCaption;

        private string mData;

        #endregion

        public string Instructions
        {
            get
            {
                return mInstructions;
            }
            set
            {
                mInstructions = value;
            }
        }

        public string Caption
        {
            get
            {
                return mCaption;
            }
            set
            {
                mCaption = value;
            }
        }

        public string Data
        {
            get
            {
                return mData;
            }
        }

        public DataInputDlg()
        {
            InitializeComponent();
        }

        public delegate void VoidDelegate();

        /// <summary>
        /// This method needs to be thread safe on me.
        /// </summary>
        public void Cancel()
        {
            // Invoke runs OnCancel on the thread that owns the form and blocks the caller until it
            // finishes. It needs the window handle to exist, so it suits a dialog that is already
            // showing.
            this.Invoke(new VoidDelegate(OnCancel), null);
        }

        #region Button Handlers

        private void OnCancel()
        {
            DialogResult = DialogResult.Cancel;
            mData = string.Empty;
            Close();
        }

        private void OnOK()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region Event Handlers

        private void RemoteInputDlg_Load(object sender, EventArgs e)
        {
            this.Text = Caption;
            lblInstructions.Text = Instructions;
            txtUserData.Select();
        }

        private void RemoteInputDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Data is captured on every close path: the text box contents, or empty when the
            // dialog is cancelled. Until the form closes, Data is null.
            mData = DialogResult == DialogResult.Cancel ? string.Empty : txtUserData.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OnOK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel();
        }

        private void txtUserData_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the character the Enter key produces, so Enter acts like clicking OK.
            if (e.KeyChar == '\r')
            {
                OnOK();
            }
        }

        #endregion
    }
}
