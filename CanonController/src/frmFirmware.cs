/*
 * Lets the user pick a firmware file and a serial port, then passes both to the lens object's
 * bootloader call and reports success or failure in a message box. The port list is read once,
 * when the form opens, and the first port is selected.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using elveTix;

namespace CanonController
{
    /// <summary>
    /// Loads a .hex or .ill firmware file into the controller through its bootloader. The main
    /// window's port must be disconnected; this form uses its own lens object.
    /// </summary>
    public class frmFirmware : Form
    {
        private iSDKLC myLens = new iSDKLC();

        public frmFirmware()
        {
            InitializeComponent();
            // Ports attached after the form opens do not appear in this list.
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            if (cbPort.Items.Count > 0)
                cbPort.SelectedIndex = 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            // The Firmware entry shows .hex and .ill files; the All entry shows every file.
            fd.Filter = "Firmware|*.hex;*.ill|All|*.*";
            fd.Title = "Choose Firmware file";
            if (fd.ShowDialog() == DialogResult.OK)
                txtFile.Text = fd.FileName;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // With no ports found, SelectedItem stays null, so this check stops before ToString
            // would throw.
            if (cbPort.SelectedItem == null)
            {
                MessageBox.Show("No serial port selected.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Cursor = Cursors.WaitCursor;
            // Blocks the UI thread until Bootload returns. The path is passed exactly as typed, so
            // an empty box still reaches Bootload.
            bool loaded = myLens.Bootload(txtFile.Text, cbPort.SelectedItem.ToString(), cbVirtualPort.Checked);
            // The port is closed after every attempt, whether it succeeded or failed, before the
            // result is shown.
            myLens.PortClose();
            Cursor = Cursors.Default;
            if (loaded)
                MessageBox.Show("Firmware loaded.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Firmware load failed.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.CheckBox cbVirtualPort;
        private System.Windows.Forms.Button btnLoad;

        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblPort = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.cbVirtualPort = new System.Windows.Forms.CheckBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 20);
            this.lblFile.TabIndex = 0;
            this.lblFile.Text = "Firmware:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(75, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(300, 20);
            this.txtFile.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(380, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(12, 45);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(60, 20);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "Port:";
            // 
            // cbPort
            // 
            this.cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPort.Location = new System.Drawing.Point(75, 42);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(150, 21);
            this.cbPort.TabIndex = 4;
            // 
            // cbVirtualPort
            // 
            this.cbVirtualPort.Location = new System.Drawing.Point(235, 43);
            this.cbVirtualPort.Name = "cbVirtualPort";
            this.cbVirtualPort.Size = new System.Drawing.Size(100, 20);
            this.cbVirtualPort.TabIndex = 5;
            this.cbVirtualPort.Text = "Virtual Port";
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(330, 75);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(80, 25);
            this.btnLoad.TabIndex = 6;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // frmFirmware
            // 
            this.ClientSize = new System.Drawing.Size(422, 112);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.cbVirtualPort);
            this.Controls.Add(this.btnLoad);
            this.Name = "frmFirmware";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Firmware Loader";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
