using System;
using System.Windows.Forms;
using Renvozo.Turin.Agent.Properties;

namespace Renvozo.Turin.Agent
{
    public partial class ProgressBarForm : UserControl
    {
        const int WS_SYSMENU = 0x80000;
        public ProgressBarForm()
        {
            InitializeComponent();
            // Clear the text just in case
            // this could have been entered in the form designer.
            progressMsg.Text = "";
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams par = base.CreateParams;
                // Clears the system-menu bit from the window style before the control's window is
                // created.
                par.Style &= ~WS_SYSMENU;
                return par;
            }
        }
        private void ProgressBarForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Updates the progress text on the UI.
        /// </summary>
        /// <param name="pgsTxt">The PGS TXT.</param>
        public void updateProgressText(string pgsTxt, Boolean isCustomerSupportUpload, Boolean removeMsg = false)
        {
            if (isCustomerSupportUpload)
            {
                // These two messages start a fresh log; other upload messages are appended below
                // them, one per line.
                if (pgsTxt == TurinAgentRes.Message_TransmitterConnected || pgsTxt == TurinAgentRes.Message_CustSupportUploadFailed)
                {
                    progressMsg.Text = "";
                }
                progressMsg.Text += pgsTxt + "\n";
            }
            else
            {
                if (removeMsg)
                {
                    progressMsg.Text = "";
                }
                else
                {
                    // Outside an upload only the latest message is shown.
                    progressMsg.Text = "";
                    progressMsg.Text += pgsTxt + "\n";
                }
            }
        }

        /// <summary>
        /// Increments the progress bar.
        /// </summary>
        public void IncrementProgress()
        {
            progressBarControl1.Visible = true;
            // ProgressBar throws when Value exceeds Maximum, so once the bar is full further calls
            // only keep it visible.
            if (progressBarControl1.Value < progressBarControl1.Maximum)
            {
                progressBarControl1.Value += 1;
                // Repaints now rather than waiting for the next paint message.
                progressBarControl1.Refresh();
            }
        }

        /// <summary>
        /// Sets the progress bar maximum value.
        /// </summary>
        /// <param name="maxProgress">The maximum progress.</param>
        public void SetProgressBarMax(int maxProgress)
        {
            //// Start the progress at zero.
            progressBarControl1.Value = 0;
            progressBarControl1.Minimum = 0;

            // A negative Maximum would throw, so negative input gets the widest range instead.
            if (maxProgress < 0 || maxProgress >= int.MaxValue)
            {
                //if the value is negative, the maximum Int32 or Greater then set the upper bound to maximum Int32
                progressBarControl1.Maximum = int.MaxValue;
            }
            else
            {
                progressBarControl1.Maximum = maxProgress;
            }
        }

        /// <summary>
        /// Removes the progress bar stop point.
        /// </summary>
        public void RemoveProgressBar()
        {
            if (progressBarControl1.Visible)
            {
                progressBarControl1.Visible = false;
            }
        }
    }
}
