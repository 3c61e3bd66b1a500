using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Shown by AutoBaudConnect while it tries each baud rate. Cancel sets the DialogResult that
    /// AutoBaudConnect checks after each try.
    /// </summary>
    class autobaud : Form
    {
        private iSDKCL CAMERA;
        private Label lblBaud;
        private Button btnCancel;

        internal autobaud(iSDKCL camera)
        {
            CAMERA = camera;
            lblBaud = new Label { Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(200, 20) };
            btnCancel = new Button { Text = "Cancel", Location = new System.Drawing.Point(70, 45), Size = new System.Drawing.Size(80, 25) };
            btnCancel.Click += btnCancel_Click;
            Controls.Add(lblBaud);
            Controls.Add(btnCancel);
            Text = "Auto Baud";
            ClientSize = new System.Drawing.Size(224, 82);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the baud rate being tried, then repaints.
        /// </summary>
        public override void Refresh()
        {
            lblBaud.Text = "Trying baud " + CAMERA.TRYBAUD.ToString() + " ...";
            base.Refresh();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
