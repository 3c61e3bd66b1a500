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
        private PlotView plotView;

        public Plot(PlotModel model, string fileName)
        {
            MODEL = model;
            FILENAME = fileName;
            plotView = new PlotView { Dock = DockStyle.Fill, Model = model };
            Button btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom, Height = 28 };
            btnSave.Click += btnSave_Click;
            Controls.Add(plotView);
            Controls.Add(btnSave);
            Text = fileName;
            ClientSize = new System.Drawing.Size(900, 600);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog FILE = new SaveFileDialog();
            FILE.Filter = "PNG Image|*.png";
            FILE.FileName = FILENAME;
            if (FILE.ShowDialog() == DialogResult.OK)
                PngExporter.Export(MODEL, FILE.FileName, plotView.Width, plotView.Height);
        }
    }
}
