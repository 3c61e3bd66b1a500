/*
 * Shows an OxyPlot model in a window titled with the given file name. On Save, it exports the
 * model as a PNG sized to the current plot view.
 */
using System;
using System.Windows.Forms;
using OxyPlot;
using OxyPlot.WindowsForms;

namespace CanonController
{
    /// <summary>
    /// Shows a finished focus test plot; Save writes it as a PNG file.
    /// </summary>
    public class Plot : Form
    {
        private PlotModel MODEL;
        private string FILENAME;

        public Plot(PlotModel model, string fileName)
        {
            InitializeComponent();
            MODEL = model;
            FILENAME = fileName;
            // Setting the view's model draws the plot; the same object is kept in MODEL for
            // export.
            plotView.Model = model;
            Text = fileName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog FILE = new SaveFileDialog();
            FILE.Filter = "PNG Image|*.png";
            // The dialog suggests the constructor's file name, but the export writes to whichever
            // path the user confirms.
            FILE.FileName = FILENAME;
            // Nothing is written on Cancel; the PNG takes the view's current pixel width and
            // height, so resizing the window changes the image size.
            if (FILE.ShowDialog() == DialogResult.OK)
                PngExporter.Export(MODEL, FILE.FileName, plotView.Width, plotView.Height);
        }

        #region Windows Form Designer generated code

        private OxyPlot.WindowsForms.PlotView plotView;
        private System.Windows.Forms.Button btnSave;

        private void InitializeComponent()
        {
            this.plotView = new OxyPlot.WindowsForms.PlotView();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // plotView
            // 
            this.plotView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plotView.Name = "plotView";
            this.plotView.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // Plot
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.plotView);
            this.Controls.Add(this.btnSave);
            this.Name = "Plot";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
