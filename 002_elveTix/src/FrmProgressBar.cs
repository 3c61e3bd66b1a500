using System.Windows.Forms;

namespace elveTix
{
    /// <summary>
    /// Small window with a progress bar, advanced by the caller one tick at a time.
    /// </summary>
    class FrmProgressBar : Form
    {
        private ProgressBar progressBar;

        internal FrmProgressBar(string title, int maximum)
        {
            progressBar = new ProgressBar { Minimum = 0, Maximum = maximum, Step = 1, Dock = DockStyle.Fill };
            Controls.Add(progressBar);
            Text = title;
            ClientSize = new System.Drawing.Size(300, 30);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Advances the bar by one and repaints at once, since the caller keeps the UI thread busy.
        /// </summary>
        internal void ProgressTick()
        {
            progressBar.PerformStep();
            Refresh();
        }
    }
}
