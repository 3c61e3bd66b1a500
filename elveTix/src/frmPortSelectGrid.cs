/*
 * Fills a read-only, single-selection grid with one row per port the camera reports. On OK it
 * passes the selected row's index to the camera's SetSerialIndex and closes with DialogResult.OK,
 * while Cancel closes without touching the camera.
 */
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

        internal frmPortSelectGrid(iSDKCL camera)
        {
            InitializeComponent();
            CAMERA = camera;
            // Rows are added in port order, so a row index equals the index into PORTS, MFR and
            // PORT_ID, and all three arrays must hold at least numPorts entries.
            for (int i = 0; i < CAMERA.numPorts; i++)
            {
                dgvPorts.Rows.Add(CAMERA.PORTS[i], CAMERA.MFR[i], CAMERA.PORT_ID[i]);
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // With no current row, OK does nothing and the dialog stays open.
            if (dgvPorts.CurrentRow == null)
                return;
            CAMERA.SetSerialIndex(dgvPorts.CurrentRow.Index);
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.DataGridView dgvPorts;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn Manufacturer;
        private System.Windows.Forms.DataGridViewTextBoxColumn PortID;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.dgvPorts = new System.Windows.Forms.DataGridView();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Manufacturer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PortID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPorts
            // 
            this.dgvPorts.AllowUserToAddRows = false;
            this.dgvPorts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Port,
            this.Manufacturer,
            this.PortID});
            this.dgvPorts.Location = new System.Drawing.Point(12, 12);
            this.dgvPorts.MultiSelect = false;
            this.dgvPorts.Name = "dgvPorts";
            this.dgvPorts.ReadOnly = true;
            this.dgvPorts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPorts.Size = new System.Drawing.Size(360, 150);
            this.dgvPorts.TabIndex = 0;
            // 
            // Port
            // 
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            // 
            // Manufacturer
            // 
            this.Manufacturer.HeaderText = "Manufacturer";
            this.Manufacturer.Name = "Manufacturer";
            // 
            // PortID
            // 
            this.PortID.HeaderText = "Port ID";
            this.PortID.Name = "PortID";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(206, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(292, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmPortSelectGrid
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 209);
            this.Controls.Add(this.dgvPorts);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmPortSelectGrid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Camera Port";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPorts)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
