/*
 * Command-line sample that connects to a camera at the given baud rate, prints its identity, sets
 * a 20 ms exposure and shows lens data. It then closes the port and writes an image header for the
 * given width, height and bit depth to a file. Exit code 2 means the argument count is wrong, 1
 * means no camera was found, and 0 means success.
 */
using System;
using System.IO;
using elveTix;

namespace Example
{
    /// <summary>
    /// Example of the elveTix camera and image header calls:
    /// Example BAUD WIDTH HEIGHT BITDEPTH HEADERFILE
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: Example BAUD WIDTH HEIGHT BITDEPTH HEADERFILE");
                return 2;
            }

            iSDKCL camera = new iSDKCL { SuppressDialogs = true };
            // A nonzero result means no connection. The numeric parses throw on non-numeric
            // arguments.
            if (camera.PortConnect(int.Parse(args[0])) != 0)
            {
                Console.Error.WriteLine("No camera at " + args[0] + " baud");
                return 1;
            }
            Console.WriteLine("Camera type:    " + camera.CameraType);
            Console.WriteLine("Camera name:    " + camera.CameraName);
            Console.WriteLine("FPGA revision:  " + camera.FPGAMajorRev + "." + camera.FPGAMinorRev);
            Console.WriteLine("Micro revision: " + camera.MicroMajorRev + "." + camera.MicroMinorRev);
            Console.WriteLine("Serial number:  " + camera.CameraSN);

            camera.ExposureMS = 20;
            Console.WriteLine("Exposure:       " + camera.ExposureMS + " ms");

            camera.InitializeCLC();
            Console.WriteLine("Lens:           " + camera.GetLensName() + ", focus " + camera.GetFocusNear() + " - " + camera.GetFocusFar());
            camera.ClosePort();

            // The header needs no camera, and bit depths above 8 are written as 16.
            ImageHeader header = new ImageHeader(ushort.Parse(args[1]), ushort.Parse(args[2]), ushort.Parse(args[3]));
            byte[] bytes = header.CreateHeader();
            File.WriteAllBytes(args[4], bytes);
            Console.WriteLine("Wrote " + bytes.Length + " header bytes to " + args[4]);
            return 0;
        }
    }
}
