/*
 * Dialog that, once shown, sends each command in order through the lens object's PortWrite and
 * lists it beside the trimmed reply. A progress bar sized to the command count advances with each
 * reply, and the Close button is enabled only after the last reply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using elveTix;

namespace CanonController
{
    /// <summary>
    /// Sends the lens name commands to the controller one after another once shown, listing each
    /// command with the controller's reply.
    /// </summary>
    public class frmLoadProgress : Form
    {
        private iSDKLC myLens;
        private List<string> COMMANDS;

        public frmLoadProgress(iSDKLC lens, List<string> commands)
        {
            InitializeComponent();
            myLens = lens;
            COMMANDS = commands;
            progressBar.Maximum = commands.Count;
        }

        /// <summary>
        /// Runs on the UI thread, so Refresh forces a repaint after each command; the window does
        /// not answer input until the loop ends.
        /// </summary>
        private void frmLoadProgress_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (string command in COMMANDS)
            {
                // Trailing CR and LF characters are removed so each reply fits on one list line.
                string reply = myLens.PortWrite(command).TrimEnd('\r', '\n');
                lbReplies.Items.Add(command + "  ->  " + reply);
                lbReplies.TopIndex = lbReplies.Items.Count - 1;
                progressBar.PerformStep();
                Refresh();
            }
            Cursor = Cursors.Default;
            btnClose.Enabled = true;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ListBox lbReplies;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbReplies = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(460, 20);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;
            // 
            // lbReplies
            // 
            this.lbReplies.HorizontalScrollbar = true;
            this.lbReplies.Location = new System.Drawing.Point(12, 40);
            this.lbReplies.Name = "lbReplies";
            this.lbReplies.Size = new System.Drawing.Size(460, 270);
            this.lbReplies.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Enabled = false;
            this.btnClose.Location = new System.Drawing.Point(392, 318);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            // 
            // frmLoadProgress
            // 
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lbReplies);
            this.Controls.Add(this.btnClose);
            this.Name = "frmLoadProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Loading Lens Names";
            this.Shown += new System.EventHandler(this.frmLoadProgress_Shown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
