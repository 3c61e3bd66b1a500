/*
 * Dialog that sends the chosen shading table number to the camera and, unless the camera answers
 * "?", then enables shading and shows that reply. The constructor caps the picker by camera type,
 * and the designer sets its minimum and start value to 1, so choices run from 1 to the cap.
 */
using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Shown by GenerateShading: the user picks the shading table, and Generate selects it and
    /// enables shading on the camera.
    /// </summary>
    class frmGenerateShading : Form
    {
        private iSDKCL CAMERA;

        internal frmGenerateShading(iSDKCL camera)
        {
            InitializeComponent();
            CAMERA = camera;
            // The designer's start value of 1 is below every cap, so setting Maximum here never
            // clamps it.
            nudTable.Maximum = MaxTables(CAMERA.CameraType);
        }

        // Number of shading tables SetShadingTable accepts for the camera type
        private static int MaxTables(string camType)
        {
            switch (camType)
            {
                case "00F0":
                    return 10;
                case "00C0":
                    return 8;
                // Any other type string, null included, falls here and gets 9.
                default:
                    return 9;
            }
        }

        private void btnGenerate_Click(object sender, System.EventArgs e)
        {
            string resp = CAMERA.SetShadingTable((int)nudTable.Value);
            // A "?" reply skips enabling and is shown as is; any other reply is replaced by
            // EnableShading's reply.
            if (resp != "?")
                resp = CAMERA.EnableShading();
            lblResponse.Text = "Camera response: " + resp;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.NumericUpDown nudTable;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblResponse;

        private void InitializeComponent()
        {
            this.lblTable = new System.Windows.Forms.Label();
            this.nudTable = new System.Windows.Forms.NumericUpDown();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblResponse = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudTable)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTable
            // 
            this.lblTable.Location = new System.Drawing.Point(12, 15);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(85, 20);
            this.lblTable.TabIndex = 0;
            this.lblTable.Text = "Shading Table:";
            // 
            // nudTable
            // 
            this.nudTable.Location = new System.Drawing.Point(100, 12);
            this.nudTable.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTable.Name = "nudTable";
            this.nudTable.Size = new System.Drawing.Size(60, 20);
            this.nudTable.TabIndex = 1;
            this.nudTable.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(12, 45);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(80, 25);
            this.btnGenerate.TabIndex = 2;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(100, 45);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // lblResponse
            // 
            this.lblResponse.Location = new System.Drawing.Point(12, 80);
            this.lblResponse.Name = "lblResponse";
            this.lblResponse.Size = new System.Drawing.Size(200, 20);
            this.lblResponse.TabIndex = 4;
            // 
            // frmGenerateShading
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(224, 108);
            this.Controls.Add(this.lblTable);
            this.Controls.Add(this.nudTable);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblResponse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmGenerateShading";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generate Shading";
            ((System.ComponentModel.ISupportInitialize)(this.nudTable)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
