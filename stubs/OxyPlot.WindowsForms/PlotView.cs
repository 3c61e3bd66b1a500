// Stand-in for OxyPlot.WindowsForms (not served by NuGet here): a control that shows its Model,
// drawn by OxyPlot.SkiaSharp.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace OxyPlot.WindowsForms
{
    /// <summary>
    /// Shows its plot model, rendered to an image at the control's size.
    /// </summary>
    public class PlotView : Control
    {
        private PlotModel model;

        public PlotView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public PlotModel Model
        {
            get { return model; }
            set
            {
                model = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (model == null || Width <= 0 || Height <= 0)
                return;
            using (MemoryStream png = new MemoryStream())
            {
                PngExporter.Export(model, png, Width, Height);
                png.Position = 0;
                using (Image image = Image.FromStream(png))
                {
                    e.Graphics.DrawImage(image, 0, 0, Width, Height);
                }
            }
        }
    }
}
