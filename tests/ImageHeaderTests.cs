/*
 * Builds TIFF headers through ImageHeader and the factory's ImgHeaderCom, then reads the bytes
 * back the way a TIFF reader would. The three helpers find the first IFD and follow each entry's
 * offset to its ASCII or 32-bit data. The tests cover image size, bit depth, strip layout, the
 * text tags, the CFA pattern and colour gains. They also check the date stamp, which only works
 * after CreateHeader has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using elveTix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The TIFF header bytes ImageHeader builds, read back as a TIFF reader would.
    /// </summary>
    public class ImageHeaderTests
    {
        // The first IFD: tag -> (type, count, value or offset)
        private static Dictionary<int, uint[]> Ifd(byte[] h)
        {
            // Checks for little-endian "II" byte order, magic 42 and a first IFD at offset 8, so
            // the entry count sits at byte 8 and each 12-byte entry (tag, type, count, value or
            // offset) starts at 10 + 12·i.
            Assert.Equal(new byte[] { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0 }, h.Take(8));
            int count = BitConverter.ToUInt16(h, 8);
            return Enumerable.Range(0, count).ToDictionary(
                i => (int)BitConverter.ToUInt16(h, 10 + 12 * i),
                i => new uint[] { BitConverter.ToUInt16(h, 12 + 12 * i), BitConverter.ToUInt32(h, 14 + 12 * i), BitConverter.ToUInt32(h, 18 + 12 * i) });
        }

        private static string Ascii(byte[] h, uint[] entry)
        {
            // Text longer than four bytes sits at the offset in the entry's last field, and the
            // count includes the trailing NUL, which the expected strings keep.
            return Encoding.ASCII.GetString(h, (int)entry[2], (int)entry[1]);
        }

        private static uint[] Longs(byte[] h, uint[] entry)
        {
            // Reads count little-endian 32-bit words from the entry's offset, so it only suits
            // entries whose data is stored out of line.
            return Enumerable.Range(0, (int)entry[1]).Select(i => BitConverter.ToUInt32(h, (int)entry[2] + 4 * i)).ToArray();
        }

        [Fact]
        public void HeaderHoldsSizeDepthStripsAndText()
        {
            // 9344 pixels wide, 2 rows and 12 bits: the header is expected to store 16 bits per
            // sample, so each one-row strip holds 9344 × 2 = 18688 bytes.
            ImgHeaderCom header = new ImageHeaderFactory().CreateInstance(9344, 2, 12);
            header.SetMake("Bench");
            header.SetModel("Model X");
            header.SetDescription("Frame");
            header.CreateHeader();
            byte[] h = header.SetDateTime("2024-05-06 07:08:09");
            var ifd = Ifd(h);
            // TIFF requires entries sorted by tag, so the keys must already come out of the file
            // in ascending order.
            Assert.Equal(ifd.Keys.OrderBy(k => k), ifd.Keys);
            Assert.Equal(new uint[] { 9344, 2, 16, 1 }, new[] { 0x100, 0x101, 0x102, 0x116 }.Select(t => ifd[t][2]));
            Assert.Equal(new[] { "Bench\0", "Model X\0", "Frame\0", "2024:05:06 07:08:09\0" }, new[] { 0x10F, 0x110, 0x10E, 0x132 }.Select(t => Ascii(h, ifd[t])));
            // Pixel data is expected straight after the header: strip 0 at h.Length and strip 1
            // one row (18688 bytes) later.
            Assert.Equal(new uint[] { (uint)h.Length, (uint)h.Length + 18688 }, Longs(h, ifd[0x111]));
            Assert.Equal(new uint[] { 18688, 18688 }, Longs(h, ifd[0x117]));
            // An even length puts the first strip at an even offset.
            Assert.Equal(0, h.Length % 2);
            // Building again and stamping the same time must give identical bytes.
            header.CreateHeader();
            Assert.Equal(h, header.SetDateTime("2024-05-06 07:08:09"));
        }

        [Fact]
        public void NoStripHeaderHasOneStripOfTheWholeFrame()
        {
            byte[] h = new ImageHeader(8424, 3, 8, true).CreateHeader();
            var ifd = Ifd(h);
            // With the last constructor argument true, 8 bits are kept as they are and all 3 rows
            // form one strip.
            Assert.Equal(new uint[] { 8, 3 }, new[] { ifd[0x102][2], ifd[0x116][2] });
            // A single strip's offset and byte count fit in the entry itself, so the value field
            // is read directly: 8424 × 3 = 25272 bytes.
            Assert.Equal(new uint[] { 1, (uint)h.Length }, new[] { ifd[0x111][1], ifd[0x111][2] });
            Assert.Equal(new uint[] { 1, 25272 }, new[] { ifd[0x117][1], ifd[0x117][2] });
            // Without SetModel, the model tag carries the built-in default string.
            Assert.Equal("CMV/EMC-51\0", Ascii(h, ifd[0x110]));
        }

        [Fact]
        public void OneRowStripHeaderKeepsItsStripInline()
        {
            ImageHeader header = new ImageHeader(640, 1, 8);
            header.CreateHeader();
            byte[] h = header.SetDateTime("2024-05-06 07:08:09");
            var ifd = Ifd(h);
            Assert.Equal(new uint[] { 1, (uint)h.Length }, new[] { ifd[0x111][1], ifd[0x111][2] });
            // One 640-pixel row at 8 bits is a single inline strip of 640 bytes.
            Assert.Equal(new uint[] { 1, 640 }, new[] { ifd[0x117][1], ifd[0x117][2] });
            // The dash-separated input date is rewritten with colons, the form TIFF expects.
            Assert.Equal("2024:05:06 07:08:09\0", Ascii(h, ifd[0x132]));
        }

        [Fact]
        public void BayerPatternAndColourGains()
        {
            byte[] h = new ImageHeader(100, 2, 16).CreateHeader();
            var ifd = Ifd(h);
            // Four CFA bytes fit inline. In the TIFF/EP colour codes (0 red, 1 green, 2 blue), the
            // default reads B G G R and RGGB reads 0 1 1 2.
            Assert.Equal(BitConverter.ToUInt32(new byte[] { 2, 1, 1, 0 }, 0), ifd[0x828E][2]);
            // The gain entry holds three rationals, so its count is replaced by 6 to read each
            // numerator and denominator; the default gains read 1/1 three times.
            Assert.Equal(new uint[] { 1, 1, 1, 1, 1, 1 }, Longs(h, new[] { ifd[0xC628][0], 6u, ifd[0xC628][2] }));

            ImageHeader rggb = new ImageHeader(100, 2, 16);
            rggb.SetBayerPattern(ImageHeader.BayerPattern.RGGB);
            rggb.SetColorGains(new[] { 2.0, 1.0, 0.5 });
            h = rggb.CreateHeader();
            ifd = Ifd(h);
            Assert.Equal(BitConverter.ToUInt32(new byte[] { 0, 1, 1, 2 }, 0), ifd[0x828E][2]);
            // Gains 2.0, 1.0 and 0.5 read back as 1/1, 2/1 and 4/1.
            Assert.Equal(new uint[] { 1, 1, 2, 1, 4, 1 }, Longs(h, new[] { ifd[0xC628][0], 6u, ifd[0xC628][2] }));
        }

        [Fact]
        public void DateTimeNeedsAHeaderAndAReadableDate()
        {
            Ui.Run(() =>
            {
                ImageHeader header = new ImageHeader(100, 2, 8);
                // Before CreateHeader there are no bytes to stamp, so null comes back.
                Assert.Null(header.UpdateDateTime());
                header.CreateHeader();
                // A string that does not parse as a date also gives null and leaves the header as
                // it was.
                Assert.Null(header.SetDateTime("not a date"));
                // One second of slack allows for the stamp's whole-second resolution.
                DateTime before = DateTime.Now.AddSeconds(-1);
                byte[] h = header.UpdateDateTime();
                DateTime stamp = DateTime.ParseExact(Ascii(h, Ifd(h)[0x132]), "yyyy:MM:dd HH:mm:ss\0", CultureInfo.InvariantCulture);
                Assert.InRange(stamp, before, DateTime.Now);
            });
            // The two failures above are expected to have produced these texts, in the order they
            // were made.
            Assert.Equal(new[] { "CreateHeader() must be called before this function.", "Unable to parse date/time string.\n Check format." }, Ui.Messages);
        }
    }
}
