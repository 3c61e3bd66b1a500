/*
 * Builds a little-endian TIFF/DNG header for a single raw colour-filter image as a byte array, to
 * be placed in front of the pixel data. The constructor queues fixed tag entries sized from width,
 * height and bit depth, and the setters replace the string, Bayer pattern and gain entries.
 * CreateHeader then adds the strings and defaults, sorts by tag, writes the directory and the
 * out-of-line values, and patches the strip offsets to point just past the header. CreateHeader
 * keeps the finished bytes and the DateTime position, so UpdateDateTime and SetDateTime work only
 * after it and edit that same array in place. RealToFraction and Seek turn doubles into the
 * rational pairs that the matrix and gain tags need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace elveTix
{
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]




    public class ImageHeader : ImgHeaderCom
    {
        /// <summary>
        /// One directory entry. CreateHeader reads only the value field that matches FieldType and
        /// ValCount. NeedsOffset marks data that is written after the directory, and CreateHeader
        /// stores that data's position in ValOffset.
        /// </summary>
        internal class TagEntry
        {
            public ushort Tag;
            public ushort FieldType;
            /// <summary>
            /// Counts values, not bytes. CreateHeader multiplies it by the type size when it
            /// reserves out-of-line space.
            /// </summary>
            public uint ValCount;
            public bool NeedsOffset = false;
            /// <summary>
            /// Filled in by CreateHeader as _BaseOffset plus the out-of-line bytes already claimed
            /// by entries with lower tag numbers.
            /// </summary>
            public uint ValOffset = 0;
            public ushort ShortValue = 0;
            public uint LongValue = 0;
            /// <summary>
            /// Expected to include the trailing NUL, since ValCount is taken from its length and
            /// each char is written as one byte.
            /// </summary>
            public char[] StringValue = null;
            public uint[] LongArrayValue = null;
            public ushort[] ShortArrayValue = null;
            public byte[] ByteArrayValue = null;
            /// <summary>
            /// Holds numerator and denominator pairs for SRATIONAL, so its length is twice
            /// ValCount.
            /// </summary>
            public int[] SLongArrayValue = null;
        }

        /// <summary>
        /// CreateHeader sorts entries by these numbers. That sort fixes the write order of both the
        /// directory and the out-of-line data.
        /// </summary>
        private enum Tag : ushort
        {
            SubfileType = 0xFE,
            ImageWidth = 0x100,
            ImageLength = 0x101,
            BitsPerSample = 0x102,
            Compression = 0x103,
            PhotometricInterpretation = 0x106,
            ImageDescription = 0x010E,
            Make = 0x010F,
            Model = 0x0110,
            StripOffsets = 0x0111,
            Orientation = 0x0112,
            SamplesPerPixel = 0x115,
            RowsPerStrip = 0x116,
            StripByteCounts = 0x117,
            MinSampleValue = 0x118,
            MaxSampleValue = 0x119,
            PlanarConfig = 0x011C,
            DateTime = 0x132,
            SampleFormat = 0x153,
            CFARepeatPatternDim = 0x828D,
            CFAPattern = 0x828E,
            DNGversion = 0xC612,
            CFAplaneColor = 0xC616,
            CFAlayout = 0xC617,
            ColorMatrix1 = 0xC621,
            ColorMatrix2 = 0xC622,
            AsShotNeutral = 0xC628,
        }

        //TIFF format data types
        private enum FieldType : ushort
        {
            BYTE = 1,   //8-bit UINT      
            ASCII = 2,  //8-Bit ASCII string      
            SHORT = 3,  //16-Bit UINT
            LONG = 4,   //32-Bit UINT
            RATIONAL = 5,   //Fraction as ULONG, numerator, then denominator      
            SBYTE = 6,  //Signed byte
            UNDEFINED = 7,  //Any type represented as byte (e.g. Bayer 2x2x4)      
            SSHORT = 8, //16 bit signed
            SLONG = 9,  //32 bit signed      
            SRATIONAL = 10, //Fraction as LONG, numerator followed by denominator      
            FLOAT = 11, //(4 byte)32 bit floating point      
            DOUBLE = 12, //(8 byte)64 bit floating point      
        }
        /// <summary>
        /// SetBayerPattern maps each value to a four-byte CFAPattern, and any other value falls
        /// back to the BGGR bytes.
        /// </summary>
        public enum BayerPattern { BGGR, RGGB, GRBG, GBRG } ;

        // Create basic private variables for storing values that need to be known later by the header writer
        private uint _BaseOffset;
        /// <summary>
        /// Running total of out-of-line bytes reserved during the directory pass. It is reset at
        /// the start of each CreateHeader.
        /// </summary>
        private uint _OffsetBytesUsed;
        private string _Make = "Belbetec, LLC";
        private string _Description = "Belbetec RAW image";
        /// <summary>
        /// Chosen from the width in the constructor unless SetModel replaces it.
        /// </summary>
        private string _Model;
        /// <summary>
        /// Last header built by CreateHeader. The DateTime setters edit it in place, return the
        /// same array, and refuse to run while it is null.
        /// </summary>
        private byte[] _FullHeader;
        /// <summary>
        /// Absolute byte position of the DateTime string inside _FullHeader, captured during the
        /// directory pass.
        /// </summary>
        private uint _DateTimeOffset;
        /// <summary>
        /// When true, the image is described as one strip holding all rows. Otherwise each row is
        /// its own strip with per-row counts and offsets.
        /// </summary>
        private bool _NoStrip;

        // Create variables that need to be pre-populated - DNG tag/Belbetec EMCore Specific
        private byte[] _BaseHeader = { 0x49, 0x49, 0x2A, 0, 0x08, 0, 0, 0 };

        // Internal list to hold the "IFD" -  basically a 'stack' of entries that identify information about the
        // following image layer.  This allows you to incorporate tons of extra information, but it needs to
        // conform to the TIFF sepcification.  
        private List<TagEntry> CurrentTags = new List<TagEntry>();


        // These are the EMCore specific matrix for converting Sensor RAW to working colorspace
        double[] ColorMatrix1 = {
            1.5002, -0.2391, -0.2516,
            -1.9008, 2.5763, -0.0409,
            -0.667, 0.6758, 0.6943};

        /// <summary>
        /// Only queues entries; no bytes exist until CreateHeader runs. Height is both a tag value
        /// and the strip count, so it fixes the length of the strip arrays.
        /// </summary>
        public ImageHeader(UInt16 Width, UInt16 Height, UInt16 BitDepth, bool NoStrip = false)
        {

            _NoStrip = NoStrip;

            // An unlisted width gives the fallback name. Each model string already ends in NUL, so
            // SetStrings leaves it as is.
            switch (Width)
            {
                case 9344:
                    _Model = "CMV/EMC-65\0";
                    break;
                case 8424:
                    _Model = "CMV/EMC-51\0";
                    break;
                case 11272:
                    _Model = "CMV/EMC-103\0";
                    break;
                case 16552:
                case 16556:
                    _Model = "EMC-152\0";
                    break;
                case 19568:
                    _Model = "EMC-250\0";
                    break;
                default:
                    _Model = "Unknown\0";
                    break;
            }

            // Create tag entries with the minimum required metadata for a DNG file/header per spec.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.ImageWidth, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = Width });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.ImageLength, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = Height });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.SubfileType, FieldType = (ushort)FieldType.LONG, ValCount = 1, LongValue = 0 });

            // Any depth above 8 is stored as 16 bits per sample and anything else as 8; for
            // example, 12 becomes 16 and 8 stays 8. The byte width used below follows this rounded
            // value.
            BitDepth = BitDepth > 8 ? (ushort)16 : (ushort)8;
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.BitsPerSample, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = BitDepth });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.Compression, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.PhotometricInterpretation, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 32803 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.Orientation, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.SamplesPerPixel, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            // One strip spans the full height; otherwise each strip is one row, matching the strip
            // arrays below.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.RowsPerStrip, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = _NoStrip ? Height : (UInt16)1 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.PlanarConfig, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.SampleFormat, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.CFAlayout, FieldType = (ushort)FieldType.SHORT, ValCount = 1, ShortValue = 1 });
            // Four BYTE values fill the 4-byte value field exactly, so they are written inline.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.DNGversion, FieldType = (ushort)FieldType.BYTE, ValCount = 4, ByteArrayValue = new byte[] { 1, 1, 0, 0 } });
            // ValCount is 3 but four bytes are supplied, because the BYTE branch writes the whole
            // array into the 4-byte field.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.CFAplaneColor, FieldType = (ushort)FieldType.BYTE, ValCount = 3, ByteArrayValue = new byte[] { 0, 1, 2, 0 } });

            // Bytes per strip are width times bytes per sample, times the height when there is a
            // single strip. For example, width 9344 at 16 bits gives 18688 bytes per row strip,
            // and with NoStrip and height 7000 it gives 130,816,000.
            UInt32 StripSize = Convert.ToUInt32(Width * (BitDepth <= 8 ? 1 : 2) * (!_NoStrip ? 1 : Height));

            // With rows as strips, Height copies of StripSize go out of line. With one strip, the
            // count of 1 keeps the size inline as LongValue.
            CurrentTags.Add(new TagEntry
            {
                Tag = (ushort)Tag.StripByteCounts,
                FieldType = (ushort)FieldType.LONG,
                ValCount = !_NoStrip ? Height : 1u,
                NeedsOffset = !_NoStrip,
                LongArrayValue = Enumerable.Repeat(StripSize, Height).ToArray(),    
                LongValue = StripSize,
            });
            // The array is a placeholder that CreateHeader replaces with real offsets. With one
            // strip, LongValue 0 is patched once the header length is known.
            CurrentTags.Add(new TagEntry
            {
                Tag = (ushort)Tag.StripOffsets,
                FieldType = (ushort)FieldType.LONG,
                ValCount = !_NoStrip ? Height : 1u,
                NeedsOffset = !_NoStrip,
                LongArrayValue = Enumerable.Repeat(StripSize, Height).ToArray(),
                LongValue = 0,
            });
            // Two SHORT values fit inline through the ValCount 2 branch.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.CFARepeatPatternDim, FieldType = (ushort)FieldType.SHORT, ValCount = 2, ShortArrayValue = new ushort[] { 2, 2 } });
            // Nine SRATIONALs need 72 bytes, so they go out of line. The 18 ints are filled from
            // ColorMatrix1 each time CreateHeader runs.
            CurrentTags.Add(new TagEntry { Tag = (ushort)Tag.ColorMatrix1, FieldType = (ushort)FieldType.SRATIONAL, ValCount = 9, SLongArrayValue = new int[2 * 9], NeedsOffset = true });

        }

        /// <summary>
        /// Can be called again: the strings and DateTime are rebuilt, offsets are recomputed from
        /// zero, and Result restarts from the 8-byte prefix.
        /// </summary>
        public byte[] CreateHeader()
            {

            // The prefix is 8 bytes long, so the tag count lands at byte 8.
            List<byte> Result = _BaseHeader.ToList<byte>();
            // Stays 0 unless StripOffsets is written inline. A real position is never 0, because
            // the prefix and the count come first.
            int p = 0;
            _OffsetBytesUsed = 0;


            // Setup the Strings
            SetStrings();

            // Make sure everything is present ...
            SetMissingTags();

            // Sort the tags before write
            CurrentTags = CurrentTags.OrderBy(i => i.Tag).ToList();

            // Baseline offset address for data fields greater than 4 bytes
            _BaseOffset = Convert.ToUInt32(10 + (12 * CurrentTags.Count()) + 4);

            // Number of tags to write
            Result.Add(Convert.ToByte(CurrentTags.Count()));
            // The count is two bytes, low byte then 0, so the byte conversion above throws past
            // 255 tags. _BaseOffset adds up the 8 prefix bytes, this 2-byte count, 12 bytes per
            // entry and the 4-byte terminator; with the 24 entries built here that is 302.
            Result.Add(0);

            // Iterate through the tags and add them to the end of the header
            foreach (TagEntry t in CurrentTags)
            {
                // Each entry is 12 bytes: tag, type, count, then a 4-byte value or offset, all
                // written low byte first.
                Result.Add(Convert.ToByte(t.Tag & 0xFF));
                Result.Add(Convert.ToByte((t.Tag >> 8)));

                Result.Add(Convert.ToByte(t.FieldType & 0xFF));
                Result.Add(Convert.ToByte((t.FieldType >> 8)));

                Result.Add(Convert.ToByte(t.ValCount & 0xFF));
                Result.Add(Convert.ToByte((t.ValCount >> 8) & 0xFF));
                Result.Add(Convert.ToByte((t.ValCount >> 16) & 0xFF));
                Result.Add(Convert.ToByte((t.ValCount >> 24) & 0xFF));


                // A SHORT with one value is written as two bytes plus two zero pad bytes to fill
                // the value field.
                if (t.FieldType == (ushort)FieldType.SHORT && t.ValCount == 1)
                {
                    Result.Add(Convert.ToByte(t.ShortValue & 0xFF));
                    Result.Add(Convert.ToByte((t.ShortValue >> 8)));
                    Result.Add(0);
                    Result.Add(0);
                }
                else if (t.FieldType == (ushort)FieldType.SHORT && t.ValCount == 2)
                {
                    Result.Add(Convert.ToByte(t.ShortArrayValue[0] & 0xFF));
                    Result.Add(Convert.ToByte((t.ShortArrayValue[0] >> 8)));
                    Result.Add(Convert.ToByte(t.ShortArrayValue[1] & 0xFF));
                    Result.Add(Convert.ToByte((t.ShortArrayValue[1] >> 8)));
                }
                else if (t.FieldType == (ushort)FieldType.LONG && t.ValCount == 1)
                {
                    // Records where the single StripOffsets value sits, so it can be patched once
                    // the header length is known. At this point LongValue is the 0 placeholder.
                    if (t.Tag == (ushort)Tag.StripOffsets)
                    {
                        p = Result.Count;
                    }

                    // Single LONGs fit the 4-byte field directly, such as SubfileType 0 and, with
                    // one strip, the strip byte count.
                    Result.Add(Convert.ToByte(t.LongValue & 0xFF));
                    Result.Add(Convert.ToByte((t.LongValue >> 8) & 0xFF));
                    Result.Add(Convert.ToByte((t.LongValue >> 16) & 0xFF));
                    Result.Add(Convert.ToByte((t.LongValue >> 24) & 0xFF));
                }
                else if (t.FieldType == (ushort)FieldType.BYTE)
                {
                    // Only four-byte arrays fill the field exactly. A message box is shown
                    // otherwise, but the bytes are still written.
                    if (t.ByteArrayValue.Length != 4)
                    {
                        MessageBox.Show("Byte array is not 4, this header will error!");
                    }
                    foreach (byte b in t.ByteArrayValue)
                    {
                        Result.Add(b);
                    }

                }

                else if ((t.NeedsOffset))
                {
                    // Entries here get the next free position after the directory. Sizes are added
                    // per type in tag order, so the second pass must write the data in the same
                    // order and with the same sizes. With 24 entries, the first such value,
                    // ImageDescription as the lowest tag, lands at 302.
                    t.ValOffset = _BaseOffset + _OffsetBytesUsed;
                    Result.Add(Convert.ToByte(t.ValOffset & 0xFF));
                    Result.Add(Convert.ToByte(((t.ValOffset >> 8) & 0xFF)));
                    Result.Add(Convert.ToByte(((t.ValOffset >> 16) & 0xFF)));
                    Result.Add(Convert.ToByte(((t.ValOffset >> 24) & 0xFF)));

                    // Bytes reserved are ValCount times the type size of 1, 2, 4 or 8. For
                    // example, 9 SRATIONALs reserve 72 bytes and 3 RATIONALs reserve 24.
                    switch (t.FieldType)
                    {
                        case (ushort)FieldType.ASCII:
                        case (ushort)FieldType.BYTE:
                        case (ushort)FieldType.UNDEFINED:
                        case (ushort)FieldType.SBYTE:
                            _OffsetBytesUsed += t.ValCount;
                            break;

                        case (ushort)FieldType.SHORT:
                        case (ushort)FieldType.SSHORT:
                            _OffsetBytesUsed += 2 * t.ValCount;
                            break;

                        case (ushort)FieldType.LONG:
                        case (ushort)FieldType.FLOAT:
                        case (ushort)FieldType.SLONG:
                            _OffsetBytesUsed += 4 * t.ValCount;
                            break;

                        case (ushort)FieldType.RATIONAL:
                        case (ushort)FieldType.DOUBLE:
                        case (ushort)FieldType.SRATIONAL:
                            _OffsetBytesUsed += 8 * t.ValCount;
                            break;
                    }

                    // Keep track of DateTime Offset for pre/pro-cam timestamping
                    if (t.Tag == (ushort)Tag.DateTime)
                    {
                        // Stored as an absolute position so the DateTime setters can index
                        // _FullHeader directly.
                        _DateTimeOffset = t.ValOffset;
                    }

                }
            }


            // Four bytes to signal the end of the data fields
            Result.Add(0x00);
            // These four zero bytes are the next-directory offset, marking this directory as the
            // last one.
            Result.Add(0x00);
            Result.Add(0x00);
            Result.Add(0x00);

            // Pad the end of this header so that the data starts on a short boundary
            UInt32 OffsetTag = Convert.ToUInt32((_OffsetBytesUsed % 2) == 0 ? 8 : 9);


            // We now need to write the out of data set information (e.g.>4 bytes)
            foreach (TagEntry t in CurrentTags)
            {
                // Walks the entries in the same tag order as the first pass. It skips single LONG
                // values, which were written inline even when NeedsOffset is set, as when a height
                // of 1 gives a count of 1.
                if (t.NeedsOffset && !(t.FieldType == (ushort)FieldType.LONG && t.ValCount == 1))
                {

                    // Each char becomes one byte, and Convert.ToByte throws for chars above 255.
                    if (t.FieldType == (ushort)FieldType.ASCII)
                    {
                        foreach (char o in t.StringValue)
                        {
                            Result.Add(Convert.ToByte(o));
                        }
                    }
                    else if (t.FieldType == (ushort)FieldType.LONG || t.FieldType == (ushort)FieldType.RATIONAL)
                    {
                        // Inject the new offsets
                        if (t.Tag == (ushort)Tag.StripOffsets)
                        {
                            // Data starts right after the out-of-line block and the padding. Strip
                            // i begins at Offset plus i times its byte count, and the counts are
                            // all equal. For example, with 18688-byte rows, strip 2 starts at
                            // Offset + 37376.
                            UInt32 Offset = _BaseOffset + _OffsetBytesUsed + OffsetTag;
                            for (int i = 0; i < t.LongArrayValue.Length; i++)
                            {
                                t.LongArrayValue[i] = Convert.ToUInt32(Offset + (CurrentTags.Single(x => x.Tag == (ushort)Tag.StripByteCounts).LongArrayValue[i] * i));
                            }

                        }
                        // Writes StripByteCounts, StripOffsets and the AsShotNeutral pairs as
                        // unsigned 32-bit values, low byte first.
                        foreach (UInt32 u in t.LongArrayValue)
                        {
                            Result.Add(Convert.ToByte(u & 0xFF));
                            Result.Add(Convert.ToByte((u >> 8) & 0xFF));
                            Result.Add(Convert.ToByte((u >> 16) & 0xFF));
                            Result.Add(Convert.ToByte((u >> 24) & 0xFF));
                        }
                    }
                    else if (t.FieldType == (ushort)FieldType.SRATIONAL)
                    {
                        // Fills the 18 ints from the doubles just before they are written.
                        if (t.Tag == (ushort)Tag.ColorMatrix1)
                        {
                            SetColorMatrix(ref t.SLongArrayValue, ColorMatrix1 );
                        }
                        foreach (int i in t.SLongArrayValue)
                        {
                            // The casts keep the two's-complement bytes, so negative numerators
                            // are written as signed 32-bit values.
                            Result.Add((byte)i);
                            Result.Add((byte)(i >> 8));
                            Result.Add((byte)(i >> 16));
                            Result.Add((byte)(i >> 24));
                        }
                    }
                }
            }

            // Pad a zero row at the end of this header, per specification, to get to the nboundary of the data.
            for (int i = 0; i < OffsetTag; i++)
            {
                // Writes the 8 or 9 zero bytes chosen by OffsetTag. _BaseOffset is 14 plus a
                // multiple of 12 and so is even, which means 9 is used exactly when the
                // out-of-line bytes are odd; for example, 302 + 151 + 9 = 462, so the data starts
                // on an even offset.
                Result.Add(0);
            }

            // Store the result for later injection
            _FullHeader = Result.ToArray();

            // For a single strip, inject the strip offset now that the header size is known
            if (p != 0)
            {
                // The single strip starts where the header ends, since the header length is
                // exactly _BaseOffset plus the out-of-line bytes plus the padding.
                UInt32 Strip = _BaseOffset + _OffsetBytesUsed + OffsetTag;

                // Overwrites the four zero placeholder bytes recorded at p, low byte first.
                _FullHeader[p++] = Convert.ToByte(Strip & 0xFF);
                _FullHeader[p++] = Convert.ToByte((Strip >> 8) & 0xFF);
                _FullHeader[p++] = Convert.ToByte((Strip >> 16) & 0xFF);
                _FullHeader[p++] = Convert.ToByte((Strip >> 24) & 0xFF);

            }

            // Returns the stored array itself, so later DateTime edits also change the array the
            // caller holds.
            return _FullHeader;
        }

        /// <summary>
        /// Uses a relative accuracy of 0.0001; for example, 1.5002 needs a fraction within about
        /// ±0.00015. The target must hold twice as many ints as there are doubles.
        /// </summary>
        private void SetColorMatrix(ref int[] sLongArrayValue, double[] ColorMatrix)
        {
            Fraction f;
            for (int i = 0; i < ColorMatrix.Length; i++)
            {
                f = RealToFraction(ColorMatrix[i], .0001);
                // Even slots hold numerators and odd slots hold denominators; for example, 0.5
                // gives 1 then 2.
                sLongArrayValue[(i * 2)] = f.N;
                sLongArrayValue[(i * 2) + 1] = f.D;
            }
        }

        /// <summary>
        /// Adds CFAPattern and AsShotNeutral only if no setter has added them, so earlier
        /// SetBayerPattern or SetColorGains calls win. The defaults are BGGR and equal gains of 1.
        /// </summary>
        private void SetMissingTags()
        {
            // Pattern by default starts with BGGR.
            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.CFAPattern))
            {
                SetBayerPattern(BayerPattern.BGGR);
            }
            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.AsShotNeutral))
            {
                SetColorGains(new double[] { 1.00, 1.00, 1.00 });
            }

        }

        /// <summary>
        /// Rebuilds the four ASCII entries from the current fields on every call. Any existing
        /// entry is removed first, so each Any check always passes and each string appears once. A
        /// NUL is appended when missing and counted in ValCount, so "Unknown\0" is 8 bytes.
        /// </summary>
        private void SetStrings()
        {
            TagEntry T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.ImageDescription);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.ImageDescription))
            {
                _Description = _Description.EndsWith("\0") ? _Description : (_Description + "\0");
                TagEntry Desc = new TagEntry()
                {
                    Tag = (ushort)Tag.ImageDescription,
                    FieldType = (ushort)FieldType.ASCII,
                    ValCount = (ushort)(_Description.Length),
                    StringValue = _Description.ToCharArray(),
                    NeedsOffset = true,
                };
                CurrentTags.Add(Desc);
            }

            T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.Make);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.Make))
            {
                _Make = _Make.EndsWith("\0") ? _Make : (_Make + "\0");
                TagEntry Make = new TagEntry()
                {
                    Tag = (ushort)Tag.Make,
                    FieldType = (ushort)FieldType.ASCII,
                    ValCount = (ushort)(_Make.Length),
                    StringValue = _Make.ToCharArray(),
                    NeedsOffset = true,
                };
                CurrentTags.Add(Make);
            }

            T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.Model);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.Model))
            {
                _Model = _Model.EndsWith("\0") ? _Model : (_Model + "\0");
                TagEntry Model = new TagEntry()
                {
                    Tag = (ushort)Tag.Model,
                    FieldType = (ushort)FieldType.ASCII,
                    ValCount = (ushort)(_Model.Length),
                    StringValue = _Model.ToCharArray(),
                    NeedsOffset = true,
                };
                CurrentTags.Add(Model);
            }

            T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.DateTime);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            if (!CurrentTags.Any(x => x.Tag == (ushort)Tag.DateTime))
            {
                // The 20-character value, 19 date characters plus NUL, matches ValCount 20 and the
                // 20 bytes that the DateTime setters overwrite.
                string df = DateTime.Now.ToString("yyyy:MM:dd HH:mm:ss\0");
                CurrentTags.Add(new TagEntry
                {
                    Tag = (ushort)Tag.DateTime,
                    FieldType = (ushort)FieldType.ASCII,
                    ValCount = 20,
                    StringValue = df.ToCharArray(),
                    NeedsOffset = true,
                });
            }

        }

        // Overloaded library functions - for use by C# callers only ...

        /// <summary>
        /// Set the Make of the camera
        /// </summary>
        /// <param name="Make">String containing the make</param>
        public void SetMake(string Make)
        {
            // Takes effect at the next CreateHeader, which adds a trailing NUL if it is missing.
            _Make = Make;
        }

        /// <summary>
        /// Set the description for the image 
        /// </summary>
        /// <param name="Decription">String holding the description</param>
        public void SetDescription(string Decription)
        {
            _Description = Decription;
        }

        /// <summary>
        /// Set the Model of the camera
        /// </summary>
        /// <param name="Model">String containing the model</param>
        public void SetModel(string Model)
        {
            // Replaces the width-based model chosen in the constructor, from the next CreateHeader
            // on.
            _Model = Model;
        }

        /// <summary>
        /// Set the starting Bayer pattern, dependent upored bit-depth
        /// </summary>
        /// <param name="Pattern">Bayer Pattern</param>
        public void SetBayerPattern(BayerPattern Pattern)
        {

            byte[] val;

            switch (Pattern)
            {
                case BayerPattern.BGGR:
                    val = new byte[] { 0x2, 0x1, 0x1, 0x0 };

                    break;
                case BayerPattern.RGGB:
                    val = new byte[] { 0x0, 0x1, 0x1, 0x2 };
                    break;
                case BayerPattern.GRBG:
                    val = new byte[] { 0x1, 0x0, 0x2, 0x1 };
                    break;
                case BayerPattern.GBRG:
                    val = new byte[] { 0x1, 0x2, 0x0, 0x1 };
                    break;
                default:
                    val = new byte[] { 0x2, 0x1, 0x1, 0x0 };
                    break;

            }

            // Replaces any earlier CFAPattern, so the last call wins.
            TagEntry T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.CFAPattern);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            TagEntry CFAPattern = new TagEntry { Tag = (ushort)Tag.CFAPattern, FieldType = (ushort)FieldType.BYTE, ValCount = 4, ByteArrayValue = val };
            CurrentTags.Add(CFAPattern);
        }

        /// <summary>
        /// Set the color gains for the AWB values
        /// </summary>
        /// <param name="Gains">Array of 3 doubles, values 0-1 (R,G,B)</param>
        public void SetColorGains(double[] Gains)
        {
            // Any other length only shows a message and leaves the current gains unchanged.
            if (Gains.Length != 3)
            {
                MessageBox.Show("Array must be 3 long (R,G,B)");
                return;
            }

            TagEntry T = CurrentTags.SingleOrDefault(x => x.Tag == (ushort)Tag.AsShotNeutral);
            if (T != null)
            {
                CurrentTags.Remove(T);
            }

            // Dividing by the largest gain makes it 1, and this also changes the caller's array.
            // For example, {2, 1, 0.5} becomes {1, 0.5, 0.25}.
            double m = Gains.Max();

            Gains[0] /= m;
            Gains[1] /= m;
            Gains[2] /= m;

            // With relative accuracy 0.01, 0.25 becomes 1/4 and 1 becomes 1/1.
            Fraction Ra = RealToFraction(Gains[0], .01);
            Fraction Rg = RealToFraction(Gains[1], .01);
            Fraction Rb = RealToFraction(Gains[2], .01);

            // Each pair is stored denominator first, so the written rationals are D/N, the
            // reciprocals of the normalized gains: 0.5 becomes 1/2 and is written as 2/1.
            uint[] ColorGains = new uint[]
            {
                Convert.ToUInt32(Ra.D),
                Convert.ToUInt32(Ra.N),
                Convert.ToUInt32(Rg.D),
                Convert.ToUInt32(Rg.N),
                Convert.ToUInt32(Rb.D),
                Convert.ToUInt32(Rb.N),
            };

            // Three RATIONALs need 24 bytes, so the entry is marked for out-of-line writing.
            TagEntry BalanceGains = new TagEntry
            {
                Tag = (ushort)Tag.AsShotNeutral,
                FieldType = (ushort)FieldType.RATIONAL,
                ValCount = 3,
                LongArrayValue = ColorGains,
                NeedsOffset = true
            };
            CurrentTags.Add(BalanceGains);

        }

        /// <summary>
        /// Overwrites the date time (DateTime tag) location in the header with the current system time.
        /// </summary>
        /// <returns>byte array containing the full/base header</returns>
        public byte[] UpdateDateTime()
        {
            // Needs the array and offset from CreateHeader. Until then it shows an error and
            // returns null.
            if (_FullHeader == null)
            {
                MessageBox.Show("CreateHeader() must be called before this function.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            else
            {
                char[] t = DateTime.Now.ToString("yyyy:MM:dd HH:mm:ss\0").ToCharArray();
                int i = 0;
                foreach (char c in t)
                {
                    // Writes the 20 bytes over the DateTime value in place, and no other part of
                    // the header changes.
                    _FullHeader[i + _DateTimeOffset] = Convert.ToByte(c);
                    i++;
                }

                return _FullHeader;
            }

        }

        /// <summary>
        /// Overwrites the date time (DateTime tag) location in the header.
        /// </summary>
        /// <returns>byte array containing the full/base header</returns>
        public byte[] SetDateTime(DateTime dateTime)
        {
            if (_FullHeader == null)
            {
                MessageBox.Show("CreateHeader() must be called before this function.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            else
            {
                char[] t = dateTime.ToString("yyyy:MM:dd HH:mm:ss\0").ToCharArray();
                int i = 0;
                foreach (char c in t)
                {
                    _FullHeader[i + _DateTimeOffset] = Convert.ToByte(c);
                    i++;
                }

                return _FullHeader;
            }
        }

        /// <summary>
        /// Overwrites the date time (DateTime tag) location in the header, convert c# DateTime.Now.ToString()
        /// to required Unix date time return (i.e. - DateTime.Now.ToString() ---> "05/23/2021 07:52:52")
        /// Note: Use C# method DateTime.Now();
        /// </summary>
        /// <returns>byte array containing the full/base header</returns>
        public byte[] SetDateTime(string dateTime)
        {
            if (_FullHeader == null)
            {
                MessageBox.Show("CreateHeader() must be called before this function.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            DateTime DT;
            // DateTime.TryParse uses the current culture's rules. On success, the DateTime
            // overload does the work.
            if (DateTime.TryParse(dateTime, out DT))
            {
                return SetDateTime(DT);
            }
            else
            {
                MessageBox.Show("Unable to parse date/time string.\n Check format.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        /// <summary>
        /// Convert a double into a SRATIONAL fraction.  This uses the continued fraction algorithm.
        /// Modified for decimal places.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="accuracy"></param>
        /// <returns>Fraction</returns>
        private Fraction RealToFraction(double value, double accuracy)
        {
            // Accuracy is relative, and a value outside (0, 1) throws.
            if (accuracy <= 0.0 || accuracy >= 1.0)
            {
                throw new ArgumentOutOfRangeException("accuracy", "Must be > 0 and < 1.");
            }

            // The search runs on the absolute value, and the sign is applied to the numerator at
            // the end. For zero, the absolute error equals the accuracy.
            int sign = Math.Sign(value);

            if (sign == -1)
            {
                value = Math.Abs(value);
            }

            // Accuracy is the maximum relative error; convert to absolute maxError
            double maxError = sign == 0 ? accuracy : value * accuracy;

            // Splits off the integer part, so the search only handles the fraction in [0, 1).
            int n = (int)Math.Floor(value);
            value -= n;

            // A fraction within the error of 0 rounds down to a whole number; for example, 2.00001
            // with accuracy 0.0001 returns 2/1.
            if (value < maxError)
            {
                return new Fraction(sign * n, 1);
            }

            // Likewise, a fraction within the error below 1 rounds up; for example, 2.99999 with
            // accuracy 0.0001 gives 3/1.
            if (1 - maxError < value)
            {
                return new Fraction(sign * (n + 1), 1);
            }

            // The bounds start at 0/1 and 1/1. Each round tries their mediant, narrowing a
            // Stern–Brocot search until the mediant falls within value ± maxError.
            int lower_n = 0;
            int lower_d = 1;
            int upper_n = 1;
            int upper_d = 1;

            while (true)
            {
                int middle_n = lower_n + upper_n;
                int middle_d = lower_d + upper_d;

                // The mediant is above the range, so upper moves toward lower.
                if (middle_d * (value + maxError) < middle_n)
                {
                    Seek(ref upper_n, ref upper_d, lower_n, lower_d,
                        (un, ud) =>
                            (lower_d + ud) * (value + maxError) < lower_n + un
                    );
                }
                else if (middle_n < (value - maxError) * middle_d)
                {
                    // The mediant is below the range, so lower moves toward upper.
                    Seek(ref lower_n, ref lower_d, upper_n, upper_d,
                        (ln, ld) =>
                            ln + upper_n < (value - maxError) * (ld + upper_d)
                    );
                }
                else
                {
                    // Adds the integer part back and restores the sign. For example, 0.5 with
                    // accuracy 0.01 accepts the first mediant, 1/2, at once.
                    return new Fraction((n * middle_d + middle_n) * sign, middle_d);
                }
            }
        }

        /// <summary>
        /// Steps (a, b) by (ainc, binc) until f turns false. It first doubles the step weight to
        /// overshoot, then halves back, so a long run in one direction costs about log steps
        /// instead of one per step. If f turns false once and stays false, it ends on the first
        /// step count where f is false.
        /// </summary>
        private void Seek(ref int a, ref int b, int ainc, int binc, Func<int, int, bool> f)
        {
            a += ainc;
            b += binc;
            if (f(a, b))
            {
                int weight = 1;

                do
                {
                    weight *= 2;
                    a += ainc * weight;
                    b += binc * weight;
                } while (f(a, b));

                do
                {
                    weight /= 2;
                    int da = ainc * weight;
                    int db = binc * weight;

                    if (!f(a - da, b - db))
                    {
                        a -= da;
                        b -= db;
                    }
                }
                while (weight > 1);
            }
        }

        /// <summary>
        /// A plain numerator and denominator pair, with the sign carried by N.
        /// </summary>
        private struct Fraction
        {
            public Fraction(int n, int d) : this()
            {
                N = n;
                D = d;
            }

            public int N { get; private set; }
            public int D { get; private set; }
        }
    }
}
