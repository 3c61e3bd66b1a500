/*
 * Checks that firmware reaches the simulated lens bootloader of a test bench, through the firmware
 * form and through iSDKLC.Bootload, reading the written bytes back from bench.LensLine.Flashed.
 * HexFile and IllFile build temporary firmware files from the same 300 bytes. So every successful
 * load must flash PADDED: 384 bytes, or three 128-byte pages. Each test starts a bench and runs
 * window code through Ui.Run, whose timer clicks away message boxes and records their text in
 * Ui.Messages for the asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CanonController;
using elveTix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Loading firmware into the bench's bootloader, and the firmware file readers.
    /// </summary>
    public class FirmwareTests
    {
        // 300 bytes of firmware and the same padded with 0xFF to whole 128-byte pages
        private static readonly byte[] DATA = Enumerable.Range(0, 300).Select(i => (byte)(i * 7 + 3)).ToArray();
        private static readonly byte[] PADDED = DATA.Concat(Enumerable.Repeat((byte)0xFF, 84)).ToArray();

        /// <summary>
        /// Writes DATA as an Intel HEX file: eighteen 16-byte data records and a last one of 12
        /// bytes, then the end-of-file record.
        /// </summary>
        private static string HexFile()
        {
            StringBuilder hex = new StringBuilder();
            for (int a = 0; a < DATA.Length; a += 16)
            {
                byte[] row = DATA.Skip(a).Take(16).ToArray();
                // Record bytes are the count, the address high and low bytes, and type 0 for data,
                // followed by the data itself.
                byte[] record = new byte[] { (byte)row.Length, (byte)(a >> 8), (byte)a, 0 }.Concat(row).ToArray();
                // The checksum is the two's complement of the byte sum, so all bytes of a record,
                // checksum included, add up to zero modulo 256.
                byte sum = (byte)(-record.Sum(b => b));
                hex.AppendLine(":" + string.Concat(record.Select(b => b.ToString("X2"))) + sum.ToString("X2"));
            }
            hex.AppendLine(":00000001FF");
            // The extension matters, because Bootload refuses files that are neither .ill nor
            // .hex, as the last test shows.
            string path = Path.GetTempFileName() + ".hex";
            File.WriteAllText(path, hex.ToString());
            return path;
        }

        // The padded data as an .ill file: the mangle, then each byte mangled so DeMangle restores it
        private static string IllFile(byte mangle)
        {
            string path = Path.GetTempFileName() + ".ill";
            // With mangle 0x5A, the first byte 3 becomes (~3 - 0x5A) & 0xFF = 0xA2, and 0xA2 +
            // 0x5A = 0xFC inverts back to 3.
            File.WriteAllBytes(path, new[] { mangle }.Concat(PADDED.Select(b => (byte)((~b - mangle) & 0xFF))).ToArray());
            return path;
        }

        [Fact]
        public void FirmwareLoaderLoadsHexAndClosesThePort()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmFirmware form = new frmFirmware();
                    form.Show();
                    // The first text box takes the firmware path and the first combo box the port;
                    // the outcome is reported in a message box.
                    Ui.All<TextBox>(form).First().Text = HexFile();
                    Ui.All<ComboBox>(form).First().SelectedItem = Ui.LENS_PORT;
                    Ui.Click(form, "Load");
                    Assert.Equal("Firmware loaded.", Ui.Messages.Last());
                    form.Close();
                });
                // The hex file holds only 300 bytes, so this shows the loader padded them with
                // 0xFF to whole pages.
                Assert.Equal(PADDED, bench.LensLine.Flashed);
                iSDKLC lens = new iSDKLC { SuppressDialogs = true };
                // A result of 1 from opening the same port again shows the form released it after
                // loading.
                Assert.Equal(1, lens.PortOpen(Ui.LENS_PORT));
                lens.PortClose();
            }
        }

        [Theory]
        [InlineData("ill")]
        [InlineData("stk500")]
        public void IllFileDemangledByEitherBootloader(string bootloader)
        {
            // The profile adds a bootloader line to the shipped one, so the same .ill file is
            // loaded under each bootloader setting.
            using (var bench = Ui.StartBench(Ui.Profile("bootloader = " + bootloader)))
            {
                bool loaded = false;
                Ui.Run(() =>
                {
                    iSDKLC lens = new iSDKLC();
                    loaded = lens.Bootload(IllFile(0x5A), Ui.LENS_PORT);
                    lens.PortClose();
                });
                Assert.True(loaded);
                Assert.Equal(PADDED, bench.LensLine.Flashed);
            }
        }

        [Fact]
        public void WrongOrMissingFileRefused()
        {
            using (var bench = Ui.StartBench())
            {
                bool wrongType = true, missing = true;
                Ui.Run(() =>
                {
                    iSDKLC lens = new iSDKLC();
                    string bin = Path.GetTempFileName() + ".bin";
                    File.WriteAllBytes(bin, DATA);
                    wrongType = lens.Bootload(bin, Ui.LENS_PORT);
                    lens.PortClose();
                    missing = lens.Bootload("/nonexistent/firmware.hex", Ui.LENS_PORT);
                    lens.PortClose();
                });
                Assert.False(wrongType);
                Assert.False(missing);
                // These checks must come before the next Ui.Run, because it clears Ui.Messages.
                Assert.Contains("Firmware file type is not correct.\n*.ill or *.hex expected.", Ui.Messages);
                Assert.Contains("Firmware file does not exist", Ui.Messages);
                Assert.Empty(bench.LensLine.Flashed);

                // A port where no bootloader answers
                bool silent = true;
                Ui.Run(() =>
                {
                    iSDKLC lens = new iSDKLC();
                    // No bootloader sits behind the camera port, and the 30-second limit bounds
                    // the wait for the sync to fail.
                    silent = lens.Bootload(HexFile(), Ui.CAMERA_PORT);
                    lens.PortClose();
                }, 30);
                Assert.False(silent);
                Assert.Contains("No bootloader response in Test Sync.", Ui.Messages);
            }
        }
    }
}
