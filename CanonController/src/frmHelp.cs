/*
 * Shows the text passed to the constructor in a read-only, monospaced, unwrapped text box that
 * fills the window and scrolls both ways.
 */
using System.Windows.Forms;

namespace CanonController
{
    /// <summary>
    /// Shows the controller's command help text.
    /// </summary>
    public class frmHelp : Form
    {
        public frmHelp(string text)
        {
            InitializeComponent();
            txtHelp.Text = text;
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.TextBox txtHelp;

        private void InitializeComponent()
        {
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHelp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtHelp.TabIndex = 0;
            this.txtHelp.WordWrap = false;
            // 
            // frmHelp
            // 
            this.ClientSize = new System.Drawing.Size(500, 500);
            this.Controls.Add(this.txtHelp);
            this.Name = "frmHelp";
            this.Text = "Command Help";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
