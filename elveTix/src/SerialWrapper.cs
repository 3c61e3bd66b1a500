using System;

namespace elveTix
{
    /// <summary>
    /// Low level serial port used by the lens commands and the bootloader. It takes a Win32 device
    /// path ("\\.\COM3") and opens the same port on any platform, 8 data bits.
    /// </summary>
    class SerialWrapper : NetSerialPort
    {
        public enum StopBits { One = 1, Two = 2, OnePointFive = 3 }
        public enum Parity { None = 0, Odd = 1, Even = 2, Mark = 3, Space = 4 }

        private const string DEVICE_PREFIX = "\\\\.\\";
        private const int READ_TIMEOUT = 100; // ms a Read waits for the first byte

        public SerialWrapper(string devicePath, int baud, StopBits stopBits, Parity parity)
            : base(devicePath.StartsWith(DEVICE_PREFIX) ? devicePath.Substring(DEVICE_PREFIX.Length) : devicePath,
                   baud, (System.IO.Ports.Parity)parity, 8, (System.IO.Ports.StopBits)stopBits)
        {
            ReadTimeout = READ_TIMEOUT;
        }

        public void Write(byte[] data)
        {
            Write(data, 0, data.Length);
        }

        //
        // SUMMARY
        //  Reads what has arrived into buffer.
        //
        // RETURNS
        //  Number of bytes read, 0 when nothing arrived within the read timeout.
        //
        public int Read(byte[] buffer)
        {
            try
            {
                return Read(buffer, 0, buffer.Length);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }
    }
}
