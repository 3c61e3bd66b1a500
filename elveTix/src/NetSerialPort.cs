/*
 * Wraps a serial port with a flush that reports whether it ran and a read of already-buffered
 * text, and builds a fixed table of pre-filled firmware pages. FirmwarePages fills all 256 pages
 * in its constructor, so each page already has its header bytes, 0xFF padding and checksum seed
 * before any firmware data is written. PagesUsed starts at zero and is left for callers to
 * advance.
 */
using System;
using System.IO.Ports;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Security.Claims;

namespace elveTix
{
    /// <summary>
    /// Adds small helpers on top of SerialPort and inherits every other SerialPort member
    /// unchanged.
    /// </summary>
    class NetSerialPort : SerialPort
    {
        public NetSerialPort(String portName
                            , Int32 baudRate
                            , Parity parity
                            , Int32 dataBits
                            , StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }

        //
        // SUMMARY
        //  Opens the port. A port that will not open is left closed, which IsOpen tells.
        //
        public new void Open()
        {
            try
            {
                base.Open();
            }
            catch (System.IO.IOException)
            {
            }
        }

        //
        // SUMMARY
        //  Discards the input and output buffer.
        //
        // RETURNS
        //  1 on success, 0 otherwise. 
        //
        public Int32 Flush()
        {
            // Discarding buffers on a closed port throws InvalidOperationException, so this check
            // guards both discards and decides the 1-or-0 result.
            if (IsOpen)
            {
                DiscardInBuffer();
                DiscardOutBuffer();

                return 1;
            }

            return 0;
        }

        //
        // SUMMARY
        //  Reads a string from the serialport.
        //
        // PARAMETERS
        //  maxBytes [in]   - maximum number of bytes to read.
        //
        public String ReadString(Int32 maxBytes)
        {
            // Returns whatever text is already in the receive buffer without waiting for more, so
            // it can return an empty string.
            // Mono's ReadExisting waits for data when none is buffered.
            return (BytesToRead > 0 ? ReadExisting() : "");
        }
    }

    class FirmwarePages
    {
        //
        // SUMMARY
        //  Buffer for uploading a firmware file.
        //

        //
        // SUMMARY
        //  Maximum amount of pages possible.
        //
        public readonly Int32 PagesAvailable = 256;

        //
        // SUMMARY
        //  All pages.
        //
        public Byte[][] Pages = new byte[256][];

        //
        // SUMMARY
        //  For convenience.
        //
        public readonly Byte MicroBytesPerPage = 0x80;

        //
        // SUMMARY
        //  Actually, serial bytes are bigger than the microcontroller page size
        //  because there are other words and checksums in the page, but it's
        //  useful to break up uploads into the microcontroller page size.
        //
        public readonly Int32 BytesPerPage = 133;

        //
        // SUMMARY
        //  Number of pages used in the serial buffer.
        //
        public Int32 PagesUsed = 0;

        //
        // SUMMARY
        //  Used to obfuscate data
        //
        public Byte Mangle = 0;

        public FirmwarePages()
        {
            // PagesAvailable and the Pages array length are both 256, so every slot gets its own
            // 133-byte page.
            for (Int32 j = 0; j < PagesAvailable; ++j)
            {
                //
                // Create a new page for every page possibility
                //
                Pages[j] = new byte[BytesPerPage];

                //
                // Make it all empty
                //
                for (Int32 i = 0; i < BytesPerPage; ++i)
                {
                    // Filling with 0xFF first leaves the data area between the header and the
                    // checksum at 0xFF until firmware bytes overwrite it.
                    Pages[j][i] = 0xFF;
                }

                //
                // The first three bytes are the start and the word.
                //
                Pages[j][0] = STK500.STK_PROG_PAGE;
                Pages[j][1] = 0x00;
                // With four header bytes, the 0x80 (128) data bytes and one checksum byte, a page
                // is 4 + 128 + 1 = 133 bytes, which matches BytesPerPage.
                Pages[j][2] = MicroBytesPerPage;

                //
                // Every page will have the microcontroller procedure byte, 0x46.
                //
                Pages[j][3] = 0x46;

                //
                // Every page finishes with a checksum which is initialized to 0x20
                //
                Pages[j][BytesPerPage - 1] = STK500.CRC_EOP;
            }
        }
    }
}
