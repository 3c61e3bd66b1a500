using System;
using System.IO.Ports;

namespace elveTix
{
    /// <summary>
    /// Low level serial port used by the lens commands and the bootloader. It takes a Win32 device
    /// path ("\\.\COM3") and opens the same port on any platform, 8 data bits.
    /// </summary>
    class SerialWrapper : IDisposable
    {
        public enum StopBits { One = 1, Two = 2, OnePointFive = 3 }
        public enum Parity { None = 0, Odd = 1, Even = 2, Mark = 3, Space = 4 }

        private const string DEVICE_PREFIX = "\\\\.\\";
        private const int READ_TIMEOUT = 100; // ms a Read waits for the first byte

        private SerialPort PORT;

        public SerialWrapper(string devicePath, int baud, StopBits stopBits, Parity parity)
        {
            string name = devicePath.StartsWith(DEVICE_PREFIX) ? devicePath.Substring(DEVICE_PREFIX.Length) : devicePath;
            PORT = new SerialPort(name, baud, (System.IO.Ports.Parity)parity, 8, (System.IO.Ports.StopBits)stopBits);
            PORT.ReadTimeout = READ_TIMEOUT;
        }

        public bool IsOpen
        {
            get { return PORT.IsOpen; }
        }

        /// <summary>
        /// Opens the port; when it cannot be opened it stays closed, which IsOpen tells.
        /// </summary>
        public void Open()
        {
            try
            {
                PORT.Open();
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
            }
        }

        public void Write(string data)
        {
            PORT.Write(data);
        }

        public void Write(byte[] data)
        {
            PORT.Write(data, 0, data.Length);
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
                return PORT.Read(buffer, 0, buffer.Length);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }

        //
        // SUMMARY
        //  Discards the input and output buffer.
        //
        public void Flush()
        {
            PORT.DiscardInBuffer();
            PORT.DiscardOutBuffer();
        }

        //
        // SUMMARY
        //  Returns the text already received, without waiting.
        //
        public string ReadString(int maxBytes)
        {
            return PORT.BytesToRead > 0 ? PORT.ReadExisting() : "";
        }

        public void Dispose()
        {
            PORT.Close();
            PORT.Dispose();
        }
    }
}
