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
        private ProgressBar progressBar;
        private ListBox lbReplies;
        private Button btnClose;

        public frmLoadProgress(iSDKLC lens, List<string> commands)
        {
            myLens = lens;
            COMMANDS = commands;
            progressBar = new ProgressBar { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(460, 20), Maximum = commands.Count, Step = 1 };
            lbReplies = new ListBox { Location = new System.Drawing.Point(12, 40), Size = new System.Drawing.Size(460, 270), HorizontalScrollbar = true };
            btnClose = new Button { Text = "Close", Location = new System.Drawing.Point(392, 318), Size = new System.Drawing.Size(80, 25), Enabled = false, DialogResult = DialogResult.OK };
            Controls.Add(progressBar);
            Controls.Add(lbReplies);
            Controls.Add(btnClose);
            StartPosition = FormStartPosition.Manual;
            Text = "Loading Lens Names";
            ClientSize = new System.Drawing.Size(484, 355);
            Shown += frmLoadProgress_Shown;
        }

        private void frmLoadProgress_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            foreach (string command in COMMANDS)
            {
                string reply = myLens.PortWrite(command).TrimEnd('\r', '\n');
                lbReplies.Items.Add(command + "  ->  " + reply);
                lbReplies.TopIndex = lbReplies.Items.Count - 1;
                progressBar.PerformStep();
                Refresh();
            }
            Cursor = Cursors.Default;
            btnClose.Enabled = true;
        }
    }
}
