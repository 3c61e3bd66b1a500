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
            TextBox txtHelp = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F),
                Text = text
            };
            Controls.Add(txtHelp);
            Text = "Command Help";
            ClientSize = new System.Drawing.Size(500, 500);
        }
    }
}
