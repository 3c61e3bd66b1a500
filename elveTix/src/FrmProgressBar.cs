using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Small window with a progress bar, advanced by the caller one tick at a time.
    /// </summary>
    class FrmProgressBar : Form
    {
        internal FrmProgressBar(string title, int maximum)
        {
            InitializeComponent();
            progressBar.Maximum = maximum;
            Text = title;
        }

        /// <summary>
        /// Advances the bar by one and repaints at once, since the caller keeps the UI thread busy.
        /// </summary>
        internal void ProgressTick()
        {
            progressBar.PerformStep();
            Refresh();
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.ProgressBar progressBar;

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;
            // 
            // FrmProgressBar
            // 
            this.ClientSize = new System.Drawing.Size(300, 30);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
