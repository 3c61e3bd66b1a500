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
        private TextBox txtFile;
        private ComboBox cbPort;
        private CheckBox cbVirtualPort;
        private Button btnLoad;

        public frmFirmware()
        {
            Label lblFile = new Label { Text = "Firmware:", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(60, 20) };
            txtFile = new TextBox { Location = new System.Drawing.Point(75, 12), Size = new System.Drawing.Size(300, 20) };
            Button btnBrowse = new Button { Text = "...", Location = new System.Drawing.Point(380, 10), Size = new System.Drawing.Size(30, 23) };
            btnBrowse.Click += btnBrowse_Click;
            Label lblPort = new Label { Text = "Port:", Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(60, 20) };
            cbPort = new ComboBox { Location = new System.Drawing.Point(75, 42), Size = new System.Drawing.Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            if (cbPort.Items.Count > 0)
                cbPort.SelectedIndex = 0;
            cbVirtualPort = new CheckBox { Text = "Virtual Port", Location = new System.Drawing.Point(235, 43), Size = new System.Drawing.Size(100, 20) };
            btnLoad = new Button { Text = "Load", Location = new System.Drawing.Point(330, 75), Size = new System.Drawing.Size(80, 25) };
            btnLoad.Click += btnLoad_Click;
            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, lblPort, cbPort, cbVirtualPort, btnLoad });
            StartPosition = FormStartPosition.Manual;
            Text = "Firmware Loader";
            ClientSize = new System.Drawing.Size(422, 112);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Firmware|*.hex;*.ill|All|*.*";
            fd.Title = "Choose Firmware file";
            if (fd.ShowDialog() == DialogResult.OK)
                txtFile.Text = fd.FileName;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (cbPort.SelectedItem == null)
            {
                MessageBox.Show("No serial port selected.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Cursor = Cursors.WaitCursor;
            bool loaded = myLens.Bootload(txtFile.Text, cbPort.SelectedItem.ToString(), cbVirtualPort.Checked);
            myLens.PortClose();
            Cursor = Cursors.Default;
            if (loaded)
                MessageBox.Show("Firmware loaded.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Firmware load failed.", "Firmware Loader", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
