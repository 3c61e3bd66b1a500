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
        private ListBox lbResults;
        private Button btnStart;

        public frmControllerTest(iSDKLC lens)
        {
            myLens = lens;
            btnStart = new Button { Text = "Start", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(80, 25) };
            btnStart.Click += btnStart_Click;
            lbResults = new ListBox { Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(460, 160), HorizontalScrollbar = true };
            Controls.Add(btnStart);
            Controls.Add(lbResults);
            StartPosition = FormStartPosition.Manual;
            Text = "Controller Test";
            ClientSize = new System.Drawing.Size(484, 215);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            int passed = 0;
            Cursor = Cursors.WaitCursor;
            lbResults.Items.Clear();
            if (RunStep("Focus Zero", myLens.SetFocusZero(), myLens.GetFocusCurrent(), myLens.GetFocusNear())) passed++;
            if (RunStep("Focus Infinity", myLens.SetFocusInfinity(), myLens.GetFocusCurrent(), myLens.GetFocusFar())) passed++;
            if (RunStep("Iris Open", myLens.SetIrisOpen(), myLens.GetIrisCurrent(), myLens.GetIrisMin())) passed++;
            if (RunStep("Iris Closed", myLens.SetIrisClosed(), myLens.GetIrisCurrent(), myLens.GetIrisMax())) passed++;
            lbResults.Items.Add("Passed " + passed + " of 4");
            Cursor = Cursors.Default;
        }

        // Lists one command: its result, the position read back and whether it reached the limit
        private bool RunStep(string command, int result, double readBack, double limit)
        {
            bool pass = result == 1 && readBack == limit;
            lbResults.Items.Add(command + ": result " + result + ", read " + readBack + " (limit " + limit + ") " + (pass ? "PASSED" : "FAILED"));
            lbResults.Refresh();
            return pass;
        }
    }
}
