// Stand-in line for the bench: a pseudo-terminal whose slave side is linked where the program
// looks for its serial port.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Bench
{
    /// <summary>
    /// The master side of a pseudo-terminal. The bench keeps the slave open itself, so its
    /// settings (raw mode, the speed a client sets) last while clients come and go.
    /// </summary>
    public class Pty : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern int ptsname_r(int fd, StringBuilder buf, IntPtr len);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int poll(PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern uint cfgetospeed(byte[] termios);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int unlink(string path);

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        // Linux speed_t codes and their baud rates
        private static readonly uint[] SPEED_CODES = { 13, 14, 15, 4097, 4098, 4099, 4100, 4103 };
        private static readonly int[] BAUDS = { 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };

        private int master, slave;
        public string Link { get; private set; }

        public Pty(string link)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("Cannot open a pseudo-terminal");
            StringBuilder name = new StringBuilder(128);
            ptsname_r(master, name, (IntPtr)name.Capacity);
            slave = open(name.ToString(), O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            unlink(link);
            if (symlink(name.ToString(), link) != 0)
                throw new InvalidOperationException("Cannot link " + link);
            Link = link;
        }

        /// <summary>
        /// The baud rate the slave side is set to, 0 if it is none of the Camera Link rates.
        /// </summary>
        public int Baud
        {
            get
            {
                byte[] termios = new byte[256];
                tcgetattr(slave, termios);
                int i = Array.IndexOf(SPEED_CODES, cfgetospeed(termios));
                return i < 0 ? 0 : BAUDS[i];
            }
        }

        /// <summary>
        /// Reads what the client wrote, waiting at most timeout ms; 0 when nothing came.
        /// </summary>
        public int Read(byte[] buffer, int timeout)
        {
            PollFd[] fds = { new PollFd { fd = master, events = POLLIN } };
            if (poll(fds, 1, timeout) <= 0 || (fds[0].revents & POLLIN) == 0)
                return 0;
            return Math.Max(0, (int)read(master, buffer, (IntPtr)buffer.Length));
        }

        public void Write(byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }

        public void Write(string text)
        {
            Write(Encoding.ASCII.GetBytes(text));
        }

        public void Dispose()
        {
            if (Link == null)
                return;
            unlink(Link);
            close(slave);
            close(master);
            Link = null;
        }
    }
}
