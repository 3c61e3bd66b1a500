/*
 * Runs four lens moves on a lens object supplied by the caller, lists each result in the list box
 * and ends with a pass count. The moves are focus to near, focus to far, iris open and iris
 * closed. A step passes only when the command returns 1 and the position read back equals the
 * matching limit.
 */
using System;
using System.Windows.Forms;
using elveTix;

namespace CanonController
{
    /// <summary>
    /// Runs the controller's movement commands one after another and checks that the lens reached
    /// the limit each command names.
    /// </summary>
    public class frmControllerTest : Form
    {
        private iSDKLC myLens;

        /// <summary>
        /// Uses the caller's lens object as given and opens no port itself.
        /// </summary>
        public frmControllerTest(iSDKLC lens)
        {
            InitializeComponent();
            myLens = lens;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            int passed = 0;
            Cursor = Cursors.WaitCursor;
            lbResults.Items.Clear();
            // C# evaluates the arguments left to right, so the move is sent before the position is
            // read back and the limit is read last.
            if (RunStep("Focus Zero", myLens.SetFocusZero(), myLens.GetFocusCurrent(), myLens.GetFocusNear())) passed++;
            if (RunStep("Focus Infinity", myLens.SetFocusInfinity(), myLens.GetFocusCurrent(), myLens.GetFocusFar())) passed++;
            // Open is compared with the iris minimum and Closed with the iris maximum.
            if (RunStep("Iris Open", myLens.SetIrisOpen(), myLens.GetIrisCurrent(), myLens.GetIrisMin())) passed++;
            if (RunStep("Iris Closed", myLens.SetIrisClosed(), myLens.GetIrisCurrent(), myLens.GetIrisMax())) passed++;
            lbResults.Items.Add("Passed " + passed + " of 4");
            Cursor = Cursors.Default;
        }

        // Lists one command: its result, the position read back and whether it reached the limit
        private bool RunStep(string command, int result, double readBack, double limit)
        {
            // Exact double equality: a read-back of 1.8 against a limit of 1.8 passes, and any
            // other value fails.
            bool pass = result == 1 && readBack == limit;
            lbResults.Items.Add(command + ": result " + result + ", read " + readBack + " (limit " + limit + ") " + (pass ? "PASSED" : "FAILED"));
            // Repaints after each step, because the click handler holds the UI thread until all
            // four steps finish.
            lbResults.Refresh();
            return pass;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ListBox lbResults;

        private void InitializeComponent()
        {
            this.btnStart = new System.Windows.Forms.Button();
            this.lbResults = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 12);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(80, 25);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lbResults
            // 
            this.lbResults.HorizontalScrollbar = true;
            this.lbResults.Location = new System.Drawing.Point(12, 45);
            this.lbResults.Name = "lbResults";
            this.lbResults.Size = new System.Drawing.Size(460, 160);
            this.lbResults.TabIndex = 1;
            // 
            // frmControllerTest
            // 
            this.ClientSize = new System.Drawing.Size(484, 215);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lbResults);
            this.Name = "frmControllerTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Controller Test";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
