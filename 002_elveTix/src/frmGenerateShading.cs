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
        private NumericUpDown nudTable;
        private Label lblResponse;

        internal frmGenerateShading(iSDKCL camera)
        {
            CAMERA = camera;
            Label lblTable = new Label { Text = "Shading Table:", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(85, 20) };
            nudTable = new NumericUpDown { Location = new System.Drawing.Point(100, 12), Size = new System.Drawing.Size(60, 20), Minimum = 1, Maximum = MaxTables(CAMERA.CameraType) };
            Button btnGenerate = new Button { Text = "Generate", Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(80, 25) };
            btnGenerate.Click += btnGenerate_Click;
            Button btnClose = new Button { Text = "Close", Location = new System.Drawing.Point(100, 45), Size = new System.Drawing.Size(80, 25), DialogResult = DialogResult.Cancel };
            lblResponse = new Label { Location = new System.Drawing.Point(12, 80), Size = new System.Drawing.Size(200, 20) };
            Controls.Add(lblTable);
            Controls.Add(nudTable);
            Controls.Add(btnGenerate);
            Controls.Add(btnClose);
            Controls.Add(lblResponse);
            CancelButton = btnClose;
            Text = "Generate Shading";
            ClientSize = new System.Drawing.Size(224, 108);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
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
                default:
                    return 9;
            }
        }

        private void btnGenerate_Click(object sender, System.EventArgs e)
        {
            string resp = CAMERA.SetShadingTable((int)nudTable.Value);
            if (resp != "?")
                resp = CAMERA.EnableShading();
            lblResponse.Text = "Camera response: " + resp;
        }
    }
}
