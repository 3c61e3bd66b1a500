using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Password prompt of EnableProductionMode. OK closes with DialogResult.OK only when the text
    /// matches the password it was given.
    /// </summary>
    class frmPassword : Form
    {
        private string PASSWORD;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        internal frmPassword(string password)
        {
            PASSWORD = password;
            Label lblPassword = new Label { Text = "Password:", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(65, 20) };
            txtPassword = new TextBox { Location = new System.Drawing.Point(80, 12), Size = new System.Drawing.Size(150, 20), UseSystemPasswordChar = true };
            btnOK = new Button { Text = "OK", Location = new System.Drawing.Point(64, 45), Size = new System.Drawing.Size(80, 25) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Text = "Cancel", Location = new System.Drawing.Point(150, 45), Size = new System.Drawing.Size(80, 25), DialogResult = DialogResult.Cancel };
            Controls.Add(lblPassword);
            Controls.Add(txtPassword);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Production Mode";
            ClientSize = new System.Drawing.Size(244, 82);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (txtPassword.Text == PASSWORD)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Wrong password.", "Production Mode", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                txtPassword.Clear();
            }
        }
    }
}
