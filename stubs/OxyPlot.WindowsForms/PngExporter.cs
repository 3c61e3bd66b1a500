// Stand-in for OxyPlot.WindowsForms (not served by NuGet here): PNG export handed on to
// OxyPlot.SkiaSharp.
using System.IO;

namespace OxyPlot.WindowsForms
{
    /// <summary>
    /// Writes a plot model as a PNG image.
    /// </summary>
    public static class PngExporter
    {
        public static void Export(IPlotModel model, Stream stream, int width, int height)
        {
            new OxyPlot.SkiaSharp.PngExporter { Width = width, Height = height }.Export(model, stream);
        }

        public static void Export(IPlotModel model, string fileName, int width, int height)
        {
            using (FileStream stream = File.Create(fileName))
            {
                Export(model, stream, width, height);
            }
        }
    }
}
