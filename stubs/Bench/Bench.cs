// Stand-in for the two devices the program drives: a lens controller on a serial port and a
// Camera Link camera, sharing one simulated lens. Run it with Mono, or start it in-process.
using System;
using System.IO;
using System.Threading;

namespace Bench
{
    /// <summary>
    /// Opens a pseudo-terminal for the lens controller and one for the camera's serial line,
    /// links each where the program looks for it, and serves both until disposed.
    /// </summary>
    public class Bench : IDisposable
    {
        public const string DEFAULT_LENS_PORT = "/dev/ttyUSB-lens";
        public const string DEFAULT_CAMERA_PORT = "/dev/ttyCL-camera";

        public Lens Lens { get; private set; }
        public LensLine LensLine { get; private set; }
        public CameraLine CameraLine { get; private set; }
        private Pty lensPty, cameraPty;
        private Thread lensThread, cameraThread;
        private volatile bool running = true;

        public Bench(string profilePath, string lensPort = DEFAULT_LENS_PORT, string cameraPort = DEFAULT_CAMERA_PORT, string flashFile = null)
        {
            Profile profile = new Profile(profilePath);
            Lens = new Lens(profile);
            lensPty = new Pty(lensPort);
            cameraPty = new Pty(cameraPort);
            LensLine = new LensLine(Lens, lensPty, profile, flashFile);
            CameraLine = new CameraLine(Lens, cameraPty, profile);
            lensThread = Serve(lensPty, LensLine.Receive);
            cameraThread = Serve(cameraPty, CameraLine.Receive);
        }

        private Thread Serve(Pty pty, Action<byte[], int> receive)
        {
            Thread t = new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                while (running)
                {
                    int n = pty.Read(buffer, 50);
                    if (n > 0)
                        receive(buffer, n);
                }
            }) { IsBackground = true };
            t.Start();
            return t;
        }

        /// <summary>
        /// detach / attach remove or put back the lens; mf / af flip its focus switch.
        /// </summary>
        public bool Command(string command)
        {
            lock (Lens.Sync)
            {
                switch (command.Trim().ToLowerInvariant())
                {
                    case "detach": Lens.Present = false; return true;
                    case "attach": Lens.Present = true; return true;
                    case "mf": Lens.ManualFocus = true; return true;
                    case "af": Lens.ManualFocus = false; return true;
                    default: return false;
                }
            }
        }

        public void Dispose()
        {
            running = false;
            lensThread.Join();
            cameraThread.Join();
            lensPty.Dispose();
            cameraPty.Dispose();
        }

        /// <summary>
        /// Bench [--profile FILE] [--lens PORT] [--camera PORT] [--flash FILE]
        /// </summary>
        public static int Main(string[] args)
        {
            string profile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bench.profile");
            string lensPort = DEFAULT_LENS_PORT, cameraPort = DEFAULT_CAMERA_PORT, flash = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--profile": profile = args[i + 1]; break;
                    case "--lens": lensPort = args[i + 1]; break;
                    case "--camera": cameraPort = args[i + 1]; break;
                    case "--flash": flash = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: Bench [--profile FILE] [--lens PORT] [--camera PORT] [--flash FILE]");
                        return 2;
                }
            }
            using (Bench bench = new Bench(profile, lensPort, cameraPort, flash))
            {
                Console.WriteLine("lens controller: " + lensPort);
                Console.WriteLine("camera: " + cameraPort);
                Console.CancelKeyPress += (s, e) => { bench.Dispose(); };
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!bench.Command(line))
                        Console.WriteLine("commands: detach, attach, mf, af");
                }
                // No more input: serve until stopped
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
