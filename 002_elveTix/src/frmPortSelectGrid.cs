using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Lets the user choose the Camera Link port when several are found and none has the requested
    /// port ID. OK sets the camera's serial index to the chosen row.
    /// </summary>
    class frmPortSelectGrid : Form
    {
        private iSDKCL CAMERA;
        private DataGridView dgvPorts;
        private Button btnOK;
        private Button btnCancel;

        internal frmPortSelectGrid(iSDKCL camera)
        {
            CAMERA = camera;
            dgvPorts = new DataGridView
            {
                Location = new System.Drawing.Point(12, 12),
                Size = new System.Drawing.Size(360, 150),
                AllowUserToAddRows = false,
                ReadOnly = true,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            dgvPorts.Columns.Add("Port", "Port");
            dgvPorts.Columns.Add("Manufacturer", "Manufacturer");
            dgvPorts.Columns.Add("PortID", "Port ID");
            for (int i = 0; i < CAMERA.numPorts; i++)
            {
                dgvPorts.Rows.Add(CAMERA.PORTS[i], CAMERA.MFR[i], CAMERA.PORT_ID[i]);
            }
            btnOK = new Button { Text = "OK", Location = new System.Drawing.Point(206, 172), Size = new System.Drawing.Size(80, 25) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Text = "Cancel", Location = new System.Drawing.Point(292, 172), Size = new System.Drawing.Size(80, 25), DialogResult = DialogResult.Cancel };
            Controls.Add(dgvPorts);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Select Camera Port";
            ClientSize = new System.Drawing.Size(384, 209);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (dgvPorts.CurrentRow == null)
                return;
            CAMERA.SetSerialIndex(dgvPorts.CurrentRow.Index);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
