using System.Runtime.InteropServices;

namespace elveTix
{
    /// <summary>
    /// ImageHeaderFactory
    /// <para> Factory class for COM </para>
    /// </summary>
    [ComVisible(true)]
    public class ImageHeaderFactory
    {
        /// <summary>
        /// CreateInstance
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="BitDepth"></param>
        /// <param name="NoStrip"></param>
        /// <returns>ImgHeaderCom</returns>
        public ImgHeaderCom CreateInstance(ushort Width, ushort Height, ushort BitDepth, bool NoStrip = false)
        {
            return new elveTix.ImageHeader(Width, Height, BitDepth, NoStrip);
        }
    }
}
