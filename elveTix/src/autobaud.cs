/*
 * Dialog that shows which baud rate the camera object is trying and offers a Cancel button;
 * Refresh reads the camera's TRYBAUD on every call, and Cancel only sets DialogResult without
 * stopping anything itself.
 */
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

        internal autobaud(iSDKCL camera)
        {
            InitializeComponent();
            CAMERA = camera;
        }

        /// <summary>
        /// Shows the baud rate being tried, then repaints.
        /// </summary>
        public override void Refresh()
        {
            // The label shows TRYBAUD only as of this call, so a new rate stays hidden until
            // Refresh runs again.
            lblBaud.Text = "Trying baud " + CAMERA.TRYBAUD.ToString() + " ...";
            base.Refresh();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblBaud;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblBaud = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBaud
            // 
            this.lblBaud.Location = new System.Drawing.Point(12, 15);
            this.lblBaud.Name = "lblBaud";
            this.lblBaud.Size = new System.Drawing.Size(200, 20);
            this.lblBaud.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(70, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // autobaud
            // 
            this.ClientSize = new System.Drawing.Size(224, 82);
            this.Controls.Add(this.lblBaud);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "autobaud";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Auto Baud";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
