/*
 * Turns camera settings into register reads and writes sent through the parent iSDKCL object,
 * picking registers and value codes from the camera-type string each method receives. Most methods
 * switch on that string, format a four-digit hex value and call elveTix.UniversalSend with "r" or
 * "w", treating a "?" reply as a failed exchange and, for lens commands, "!" as success.
 * Unsupported types or bad arguments go to ErrorMsg, which may show a dialog and always raises the
 * parent's SDK error event. CCGetCameraType fills parent fields such as CAMERATYPE, VARIANT and
 * UNIVERSAL_SENSOR, and later calls read them. Lens methods run CCInitializeCLC on demand first,
 * and CCStringRead holds the parent's CAMERAMUTEX around its write and read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Linq;

namespace elveTix
{
    /// <summary>
    /// Owns no connection of its own: camera traffic goes through the iSDKCL passed to the
    /// constructor. Registers are written in these comments as two hex pairs such as 04/39, meaning
    /// the second and third UniversalSend arguments. The fourth argument carries the value for
    /// writes and an index or "0000" for reads.
    /// </summary>
    class iCamCommands
    {
        /// <summary>
        /// Parent that provides UniversalSend, the serial read and write calls, timeoutDefault,
        /// CAMERAMUTEX, productionMode and the cached camera facts that several methods read and
        /// update.
        /// </summary>
        internal iSDKCL elveTix;
        /// <summary>
        /// Timeout for the lens commands in the 32 register group. It is used in place of
        /// elveTix.timeoutDefault, which the other groups use.
        /// </summary>
        internal int TimeoutLens = 10000;

        /// <summary>
        /// When true, ErrorMsg and CommandError skip their message boxes. ErrorMsg still records
        /// the failure and raises the SDK error event.
        /// </summary>
        internal bool _SuppressDialogs;
        /// <summary>
        /// Set to true by CCStringRead and to false by ErrorMsg. Other methods here leave it
        /// unchanged.
        /// </summary>
        internal bool _LastCommandSuccess;
        /// <summary>
        /// Raw reply of the last string read. CCStringRead fills it and ErrorMsg empties it.
        /// </summary>
        internal string _LastCameraResp;
        /// <summary>
        /// Holds "CMD" after ErrorMsg and is empty after a successful CCStringRead.
        /// </summary>
        internal string _LastErrorCause;
        /// <summary>
        /// CommandError shows this text after "Invalid camera response to:". ErrorMsg empties it,
        /// so a CommandError shown after an ErrorMsg has no command text.
        /// </summary>
        internal string _LastCommand = "";

        /// <summary>
        /// Stays false until CCInitializeCLC finishes its whole sequence. Lens methods call
        /// CCInitializeCLC again while it is false, and CCLensPresent clears it when no lens
        /// answers.
        /// </summary>
        internal bool LensInitialized;
        /// <summary>
        /// Raw value read as item 4 during CCInitializeCLC. CCSetIrisAbsolute subtracts it before
        /// writing, and CCGetCurrentIrisStep subtracts it from the position it reads.
        /// </summary>
        internal int CLC_IRIS_STOPS_OFFSET;

        /// <summary>
        /// Only stores the parent. No camera traffic happens until a method is called.
        /// </summary>
        internal iCamCommands(iSDKCL parent)
        {
            elveTix = parent;
        }

        #region Serial Number, Type and Revision Commands

        /// <summary>
        /// Builds a sensor serial string from registers 13/02 and 13/00, only for types "0064" and
        /// "0024". Each type needs its micro minor revision, parsed as hex, to reach a threshold.
        /// An unlisted type or older firmware calls ErrorMsg(0) and returns "?".
        /// </summary>
        internal string CCReadSensorSN(string CamType)
        {
            // Stays "?" when the type check or the firmware check fails.
            string sn = "?";
            string lower, upper;
            switch (CamType)
            {
                case "0064":
                    {
                        // The revision is queried live on each call and compared as a plain
                        // number: 1120 decimal is 0x460. A "?" reply makes Int32.Parse throw
                        // FormatException.
                        if (Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) >= 1120)
                        {
                            // 13/02 packs three bit fields that are decoded below. 13/00 holds the
                            // numeric tail of the serial.
                            string part1 = elveTix.UniversalSend("r", "13", "02", "0000", elveTix.timeoutDefault);
                            lower = elveTix.UniversalSend("r", "13", "00", "0000", elveTix.timeoutDefault);
                            // The tail becomes "F" plus the decimal value padded to five digits: a
                            // reply of "0123" (291) gives "F00291".
                            lower = "F" + Convert.ToInt32(lower, 16).ToString("D5");
                            // Bits 15..9 give b1, bits 8..5 give b2 and bits 4..0 give b3. For
                            // part1 "4A3F": b1 = 37, b2 = 1 and b3 = 31.
                            ushort b1 = (ushort)(Convert.ToUInt16(part1, 16) >> 9);
                            ushort b2 = (ushort)((Convert.ToUInt16(part1, 16) >> 5) & 0x0F);
                            ushort b3 = (ushort)(Convert.ToUInt16(part1, 16) & 0x1F);
                            // A b3 value of 16..31 becomes "0" followed by the character with code
                            // b3 + 55, a letter G..V, so 31 gives "0V". Values 0..15 print as two
                            // hex digits, for example 10 gives "0A".
                            if (b3 > 0x0F)
                            {
                                upper = "0" + ((char)(b3 + 55)).ToString();
                            }
                            else
                            {
                                upper = b3.ToString("X2");
                            }
                            // Joins decimal b1, one hex digit of b2, the two-character b3 part and
                            // the tail. The example values give "37" + "1" + "0V" + "F00291" =
                            // "3710VF00291".
                            sn = b1.ToString() + b2.ToString("X1") + upper + lower;
                        }
                        else
                            ErrorMsg(0);
                        break;
                    }
                case "0024":
                    {
                        // Same decoding as the "0064" branch, with a lower threshold of 321
                        // (0x141).
                        if (Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) >= 321)
                        {
                            string part1 = elveTix.UniversalSend("r", "13", "02", "0000", elveTix.timeoutDefault);
                            lower = elveTix.UniversalSend("r", "13", "00", "0000", elveTix.timeoutDefault);
                            lower = "F" + Convert.ToInt32(lower, 16).ToString("D5");
                            ushort b1 = (ushort)(Convert.ToUInt16(part1, 16) >> 9);
                            ushort b2 = (ushort)((Convert.ToUInt16(part1, 16) >> 5) & 0x0F);
                            ushort b3 = (ushort)(Convert.ToUInt16(part1, 16) & 0x1F);
                            if (b3 > 0x0F)
                            {
                                upper = "0" + ((char)(b3 + 55)).ToString();
                            }
                            else
                            {
                                upper = b3.ToString("X2");
                            }
                            sn = b1.ToString() + b2.ToString("X1") + upper + lower;
                        }
                        else
                            ErrorMsg(0);
                        break;
                    }
                default:
                    // Any type other than "0064" or "0024" leaves sn as "?".
                    ErrorMsg(0);
                    break;
            }

            return sn;
        }

        /// <summary>
        /// Picks a serial source by type: the register string through get_alphanumeric_sn, string
        /// slot 0 through CCStringRead, or, when neither applies or the result is empty, the
        /// numeric id from get_serial_number shown in decimal.
        /// </summary>
        internal string CCReadCameraSN(string CamType)
        {
            string sn = "";

            switch (CamType)
            {
                case "00F0":
                case "00C0":
                case "0047":
                    sn = get_alphanumeric_sn(CamType);
                    break;
                case "0048":
                    // For "0048", firmware with micro minor revision 0x0162 or later reads string
                    // slot 0. Older firmware uses the register-string path.
                    if (Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) >= 0x0162)
                        sn = CCStringRead(0);
                    else
                        sn = get_alphanumeric_sn(CamType);
                    break;
                case "00FA":
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    // These types always read string slot 0, whatever their firmware.
                    sn = CCStringRead(0);
                    break;
            }
            // Unlisted types leave sn empty, and an empty slot-0 read does the same, so both fall
            // back to the numeric id.
            if (sn == "")
                sn = string.Format("{0}", get_serial_number());
            return sn;
        }

        /// <summary>
        /// Sends a raw string-read frame for a slot, waits, reads the bytes available and decodes a
        /// hex-encoded character payload. CAMERAMUTEX is held for the whole write, pause and read,
        /// so no other holder of that mutex can put traffic between them. The finally block
        /// releases it even when parsing throws.
        /// </summary>
        internal string CCStringRead(int index)
        {
            elveTix.CAMERAMUTEX.WaitOne();
            try
            {
                // The frame is written with a length of 13, which is its character count for a
                // one-digit slot: slot 4 gives "{rC004000000}".
                string str = "";
                //SendringRead command
                elveTix.ClSerialWrite("{rC00" + index.ToString() + "000000}", 13, elveTix.timeoutDefault, false);
                // Fixed 400 ms pause before the available-byte count is taken. Bytes that arrive
                // after the count are not part of this reply.
                Thread.Sleep(400);
                //wait until the data is available
                int NumBytesAvail = elveTix.GetNumBytesAvail();

                //read back the response bytes
                var respStr = new StringBuilder(NumBytesAvail);
                // Reads exactly the count reported after the pause into a buffer sized to match.
                elveTix.ClSerialRead(respStr, NumBytesAvail, elveTix.timeoutDefault, false);

                string response = respStr.ToString();

                // Characters 7 and 8 of the reply give the payload length in hex digits. Replies
                // shorter than 9 characters give a length of 0 and decode to an empty string.
                int len = response.Length >= 9 ? int.Parse(response.Substring(7, 2), System.Globalization.NumberStyles.HexNumber) : 0;
                // The reply must be at least len + 12 characters long before anything is decoded.
                // Otherwise the result is empty, but the call is still recorded as a success.
                if (response.Length >= (len + 12))
                {
                    // Each pair of hex digits from index 9 becomes one character, so len counts
                    // digits and yields len / 2 characters. A length field "06" followed by
                    // "414243" decodes to "ABC".
                    for (int i = 9; i < (9 + len); i += 2)
                    {
                        str += Convert.ToChar(Convert.ToUInt16(response.Substring(i, 2), 16)).ToString();
                    }
                }

                // Records this exchange for CommandError and for callers, whatever was decoded.
                _LastCommandSuccess = true;
                _LastCommand = "{rC00" + index.ToString() + "000000}";
                _LastErrorCause = "";
                _LastCameraResp = response;

                return str;
            }
            finally
            {
                elveTix.CAMERAMUTEX.ReleaseMutex();
            }
        }

        /// <summary>
        /// Writes the serial into the camera's string registers through elveTix.WriteCameraString,
        /// and only in production mode. Outside production mode it reports ErrorMsg(9), and for
        /// unknown types ErrorMsg(0), with no write.
        /// </summary>
        internal void CCSetCameraSN(string serialNumber, string camType)
        {
            // The sensor-string addresses start at 0 because the "00F0" branch never assigns them.
            // That type never reaches the second write.
            ushort SNTempReg1 = 0, SNTempReg2 = 0, SNReadLen = 0, AddrTempReg1, AddrTempReg2, AddrReadLen;


            switch (camType)
            {
                case "0064":
                case "0024":
                case "0065":
                case "00C0":
                case "0048":
                    AddrTempReg1 = 0x5020;//  String 1 Temp Memory
                    AddrTempReg2 = 0x5022;//  String 2 Temp Memory
                    AddrReadLen = 0x1E;//  String 1 and 2 Read Length

                    SNTempReg1 = 0x5060;//  String 1 Temp Memory
                    SNTempReg2 = 0x5062;//  String 2 Temp Memory
                    SNReadLen = 0x1E;//  String 1 and 2 Read Length
                    break;
                case "00F0":
                    AddrTempReg1 = 0x9600;
                    AddrTempReg2 = 0x9602;
                    AddrReadLen = 0x1E;
                    break;
                default:
                    // Unsupported types return before the production check and before any write.
                    ErrorMsg(0);
                    return;
            }

            // The type check runs first, so an unsupported type reports ErrorMsg(0) even outside
            // production mode.
            if (elveTix.productionMode)
            {
                elveTix.WriteCameraString(AddrTempReg1, AddrTempReg2, serialNumber, "Alpha Serial Number", AddrReadLen);
                // Types "00F0" and "00C0" get only the first string. The other types also get the
                // same text at the 0x5060/0x5062 pair, which get_alphanumeric_sn reads back for
                // "0048".
                if (camType != "00F0" && camType != "00C0")
                    elveTix.WriteCameraString(SNTempReg1, SNTempReg2, serialNumber, "Sensor Serial Number", SNReadLen);
            }
            else
                ErrorMsg(9);
        }

        /// <summary>
        /// Returns the micro firmware file string. Types "0052", "0064", "0065" and "0024" read
        /// string slot 4 through CCStringRead. "0048", "00C0" and "00F0" read a register pair with
        /// length 0x40 through ReadCameraString, and other types get "?" after ErrorMsg(0).
        /// </summary>
        internal string CCGetMicroFile(string camType)
        {
            ushort Addr1, Addr2, AddrReadLen;

            switch (camType)
            {
                case "0048":
                    Addr1 = 0x5C00;//  String 1 Memory Address
                    Addr2 = 0x5C02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                case "00C0":
                    Addr1 = 0x6C00;//  String 1 Memory Address
                    Addr2 = 0x6C02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    // The newer group uses the framed string read, which takes the parent's mutex,
                    // instead of the register-pair read.
                    return CCStringRead(0x04);
                case "00F0":
                    Addr1 = 0x9C00;//  String 1 Memory Address
                    Addr2 = 0x9C02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            // Reads up to 0x40 characters from the pair chosen above.
            return elveTix.ReadCameraString(Addr1, Addr2, "Micro File", AddrReadLen);
        }

        /// <summary>
        /// Same structure as CCGetMicroFile, with string slot 5 for the newer group and different
        /// register pairs for "0048", "00C0" and "00F0".
        /// </summary>
        internal string CCGetFPGAFile(string camType)
        {
            ushort Addr1, Addr2, AddrReadLen;

            switch (camType)
            {
                case "0048":
                    Addr1 = 0x5A00;//  String 1 Memory Address
                    Addr2 = 0x5A02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                case "00C0":
                    Addr1 = 0x6A00;//  String 1 Memory Address
                    Addr2 = 0x6A02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    return CCStringRead(0x05);
                case "00F0":
                    Addr1 = 0x9A00;//  String 1 Memory Address
                    Addr2 = 0x9A02;//  String 2 Memory Address
                    AddrReadLen = 0x40; //  String 1 and 2 Read Length
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            return elveTix.ReadCameraString(Addr1, Addr2, "FPGA File", AddrReadLen);
        }

        /// <summary>
        /// Reads the notes area (length 0x1FE) for "00C0", "0048", "0064", "0024" or "00F0", only
        /// in production mode. Otherwise it returns "?".
        /// </summary>
        internal string CCGetProductionNotes(string camType)
        {
            string notes = "?";
            ushort Addr1, Addr2, AddrReadLen;
            switch (camType)
            {
                case "00C0":
                case "0048":
                case "0064":
                case "0024":
                    Addr1 = 0x5200;//  String 1 Memory Address
                    Addr2 = 0x5202;//  String 2 Memory Address
                    AddrReadLen = 0x1FE; //  String 1 and 2 Read Length
                    break;
                case "00F0":
                    Addr1 = 0x9400;//  String 1 Memory Address
                    Addr2 = 0x9402;//  String 2 Memory Address
                    AddrReadLen = 0x1FE; //  String 1 and 2 Read Length
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }

            // The type check comes first, so an unsupported type reports ErrorMsg(0) rather than
            // ErrorMsg(9).
            if (elveTix.productionMode)
                notes = elveTix.ReadCameraString(Addr1, Addr2, "FPGA File", AddrReadLen);
            else
                ErrorMsg(9);
            return notes;
        }

        /// <summary>
        /// Writes notes to the same 0x1FE-length pairs that CCGetProductionNotes reads for "00C0",
        /// "0048" and "00F0". It needs production mode, and its type check runs before that mode
        /// check.
        /// </summary>
        internal void CCSetProductionNotes(string notes, string camType)
        {
            ushort Addr1, Addr2, AddrReadLen;
            switch (camType)
            {
                case "00C0":
                case "0048":
                    Addr1 = 0x5200;//  String 1 Memory Address
                    Addr2 = 0x5202;//  String 2 Memory Address
                    AddrReadLen = 0x1FE; //  String 1 and 2 Read Length
                    break;
                case "00F0":
                    Addr1 = 0x9400;//  String 1 Memory Address
                    Addr2 = 0x9402;//  String 2 Memory Address
                    AddrReadLen = 0x1FE; //  String 1 and 2 Read Length
                    break;
                default:
                    ErrorMsg(0);
                    return;
            }

            if (elveTix.productionMode)
                elveTix.WriteCameraString(Addr1, Addr2, notes, "FPGA File", AddrReadLen);
            else
                ErrorMsg(9);

        }

        /// <summary>
        /// Reads register 07/00 index 0002 and turns the hex reply into a decimal string: "00C8"
        /// gives "200". A "?" reply shows CommandError and returns "?".
        /// </summary>
        private string get_serial_number()
        {
            long id;
            string camerastr;

            camerastr = elveTix.UniversalSend("r", "07", "00", "0002", elveTix.timeoutDefault);
            if (camerastr == "?")
            {
                CommandError();
                return "?";
            }
            id = Int64.Parse(camerastr, System.Globalization.NumberStyles.HexNumber);

            return id.ToString();
        }

        /// <summary>
        /// Reads a 30-character (0x1E) register string at a type-specific address pair. It falls
        /// back to the numeric id when the type is unlisted or the string is empty or exactly 30
        /// characters long.
        /// </summary>
        private string get_alphanumeric_sn(string CameraType)
        {
            string SN = "";
            ushort UREG1Addr = 0, UREG2Addr = 0, UREGRead = 0;

            switch (CameraType)
            {
                case "00F0":
                    UREG1Addr = 0x9600;
                    UREG2Addr = 0x9602;
                    UREGRead = 0x001E;
                    break;
                case "0047":
                    UREG1Addr = 0x1E80;
                    UREG2Addr = 0x1E82;
                    UREGRead = 0x001E;
                    break;
                case "00C0":
                    UREG1Addr = 0x5020;
                    UREG2Addr = 0x5022;
                    UREGRead = 0x001E;
                    break;
                case "0048":
                    UREG1Addr = 0x5060;
                    UREG2Addr = 0x5062;
                    UREGRead = 0x001E;
                    break;
            }

            // Unlisted types keep UREG1Addr at 0 and skip the read.
            if (UREG1Addr != 0)
                SN = elveTix.ReadCameraString(UREG1Addr, UREG2Addr, "Read SN AlphaNumeric", UREGRead);
            // A string that fills all 0x1E = 30 characters is discarded and replaced by the
            // numeric id.
            if (SN.Length == 30)
                SN = "";
            if (SN == "")
                SN = string.Format("{0}", get_serial_number());
            return SN;
        }

        /// <summary>
        /// Identifies the camera from the micro major revision and sets parent state as it goes:
        /// AUTO_BAUD_ERROR, CAMERATYPE and, for cameras in CONST.VARIANT_CAMERAS, VARIANT and
        /// possibly UNIVERSAL_SENSOR. It returns "?" on a "?" reply, null when the reply is not
        /// plain hex, and otherwise the type code.
        /// </summary>
        internal string CCGetCameraType()
        {
            string str = "";
            string majorRev = "";
            string response;

            str = CCGetMicroMajorRev();
            // Both failure branches set the same "wrongbaud" marker but return different values,
            // "?" here and null for a non-hex reply, so callers can tell them apart. The pattern
            // accepts only a run of hex digits from start to end, and \Z also lets one trailing
            // newline through.
            if (str == "?") //Probably bad baud rate
            {
                elveTix.AUTO_BAUD_ERROR = "wrongbaud";
                return "?";
            }
            else if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"\A\b[0-9a-fA-F]+\b\Z")) //Probably Disconnected port
            {
                elveTix.AUTO_BAUD_ERROR = "wrongbaud";
                return null;
            }
            else
                elveTix.AUTO_BAUD_ERROR = "";

            // Type "0051" is returned as is, without setting CAMERATYPE or reading the variant.
            if (str == "0051")
                response = "0051";
            else
            {
                // The major revision is read a second time, and that second reply, not the first,
                // becomes the type.
                majorRev = CCGetMicroMajorRev();
                response = majorRev;
                // An "00EB" camera whose micro minor revision is below 0x0100 is reported as
                // "10EB". VARIANT_CAMERAS is still checked against the plain major revision.
                if (majorRev == "00EB"
                    && Convert.ToInt64(CCGetMicroMinorRev(), 16) < Convert.ToInt64("0100", 16))
                {
                    response = "10EB";
                }
                // CAMERATYPE must be set before CCGetUniversalSensor runs, because that method
                // only works when CAMERATYPE is "0064".
                elveTix.CAMERATYPE = response;
                if (CONST.VARIANT_CAMERAS.Contains(majorRev))
                {
                    // An "00F0" camera below micro minor revision 0x0072 skips CCGetVariant, which
                    // would report ErrorMsg(0) for that firmware. All other variant cameras read
                    // it.
                    if (response != "00F0" || Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) >= 0x0072)
                        CCGetVariant(majorRev);

                    if (majorRev == "0064")
                        CCGetUniversalSensor();
                }
            }
            return response;
        }

        /// <summary>
        /// The four revision queries all read register 07/00 and differ only in the index: 0004
        /// FPGA major, 0007 FPGA minor, 0003 micro major, 0008 micro minor. Each returns the raw
        /// hex reply, or "?" on failure.
        /// </summary>
        internal string CCGetFPGAMajorRev()
        {
            return elveTix.UniversalSend("r", "07", "00", "0004", elveTix.timeoutDefault);
        }

        internal string CCGetFPGAMinorRev()
        {
            return elveTix.UniversalSend("r", "07", "00", "0007", elveTix.timeoutDefault);
        }

        /// <summary>
        /// CCGetCameraType uses this reply as the camera type code itself.
        /// </summary>
        internal string CCGetMicroMajorRev()
        {
            return elveTix.UniversalSend("r", "07", "00", "0003", elveTix.timeoutDefault);
        }

        /// <summary>
        /// Many methods query this live for firmware thresholds and parse it as hex, so a "?" reply
        /// makes their parse throw.
        /// </summary>
        internal string CCGetMicroMinorRev()
        {
            return elveTix.UniversalSend("r", "07", "00", "0008", elveTix.timeoutDefault);
        }

        #endregion

        #region Camera Setup Settings

        /// <summary>
        /// Only "00EA", "00F4", "00F0", "00E8", "00E9" and "00EF" set bit depth, through register
        /// 04/0d: 8 bits is "0002", 10 is "0001" and 12 is "0000". The newer types report
        /// ErrorMsg(2) and return "?" without writing, and unknown types report ErrorMsg(0).
        /// </summary>
        internal string CCSetBitDepth(int depth, string camType)
        {
            string resp = "";
            string powerup_mode = "";

            switch (camType)
            {
                case "00EA":
                case "00F4":
                case "00F0":
                case "00E8":
                case "00E9":
                case "00EF":
                    switch (depth)
                    {
                        case 8:
                            powerup_mode = "0002";
                            break;
                        case 10:
                            powerup_mode = "0001";
                            break;
                        case 12:
                            powerup_mode = "0000";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "04", "0d", powerup_mode, elveTix.timeoutDefault);
                    // CommandError is shown for a "?" reply, and the "?" is still returned.
                    if (resp == "?")
                        CommandError();
                    break;
                case "0064":
                case "0024":
                case "00C0":
                case "0048":
                case "0052":
                case "0065":
                    ErrorMsg(2);
                    resp = "?";
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Only "00F0" can be read back, from register 05/00. The listed newer types return -1 with
        /// ErrorMsg(2), and other types with ErrorMsg(0).
        /// </summary>
        internal int CCGetBitDepth(string camType)
        {
            int depth = -1;

            switch (camType)
            {
                case "00F0":
                    {
                        string resp = elveTix.UniversalSend("r", "05", "00", "0000", elveTix.timeoutDefault);
                        if (resp == "?")
                        {
                            CommandError();
                            return -1;
                        }
                        ushort reg = Convert.ToUInt16(resp, 16);
                        // Bits 4..6 select the depth: 0x10 gives 12, 0x20 gives 10 and 0x40 gives
                        // 8. A reply of "0025" masks to 0x20 and gives 10. Any other pattern, such
                        // as 0x30, leaves -1 with no error.
                        switch ((ushort)(reg & 0x70))
                        {
                            case 0x10:
                                {
                                    depth = 12;
                                    break;
                                }
                            case 0x20:
                                {
                                    depth = 10;
                                    break;
                                }
                            case 0x40:
                                {
                                    depth = 8;
                                    break;
                                }
                        }
                        break;
                    }
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                case "00C0":
                    ErrorMsg(2);
                    return -1;
                default:
                    ErrorMsg(0);
                    return -1;
            }

            return depth;
        }

        /// <summary>
        /// Maps the case-insensitive pattern name to codes 0..3 before looking at the type, then
        /// writes it to 04/06 or 00/07. "?" returns the list of names before the type is checked,
        /// so it answers for any type.
        /// </summary>
        internal string CCSetTestPattern(string pattern, string camType)
        {
            string reg1;
            string resp = "";
            string lcaseVal;
            lcaseVal = pattern.ToLower();
            switch (lcaseVal)
            {
                case "?":
                    return "disable, input, output, sensor";
                case "disable":
                    reg1 = "0000";
                    break;
                case "input":
                    reg1 = "0001";
                    break;
                case "output":
                    reg1 = "0002";
                    break;
                case "sensor":
                    reg1 = "0003";
                    break;
                default:
                    ErrorMsg(1);
                    return "?";
            }

            switch (camType)
            {
                case "00EA":
                case "00E8":
                case "00E9":
                case "00F0":
                case "00F4":
                case "00EF":
                    // Older types use register 04/06 and newer ones use 00/07, with the same 0..3
                    // codes.
                    resp = elveTix.UniversalSend("w", "04", "06", reg1, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0048":
                case "00C0":
                case "0064":
                case "0024":
                case "0052":
                case "0065":
                    resp = elveTix.UniversalSend("w", "00", "07", reg1, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads the pattern back as a name. "?" means a failed read, an unsupported type or an
        /// undecodable value.
        /// </summary>
        internal string CCGetTestPattern(string camType)
        {
            string resp = "?";
            switch (camType)
            {
                case "00F0":
                    string val = elveTix.UniversalSend("r", "05", "00", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return val;
                    }
                    ushort reg = Convert.ToUInt16(val, 16);
                    // Bits 8 and 9 of register 05/00 give the pattern: 0x100 is input, 0x200 is
                    // output and 0 is off. With both bits set, the result stays "?" with no error,
                    // and this type has no way to report "sensor".
                    switch ((ushort)(reg & 0x300))
                    {
                        case 0x100:
                            resp = "input";
                            break;
                        case 0x200:
                            resp = "output";
                            break;
                        case 0:
                            resp = "off";
                            break;
                    }
                    break;

                case "00FA":
                case "00C0":
                case "0064":
                case "0065":
                case "0024":
                case "0052":
                case "0048":
                    val = elveTix.UniversalSend("r", "00", "07", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return val;
                    }
                    // The register holds the codes CCSetTestPattern writes, but code 0 reads back
                    // as "off" rather than "disable". An unknown value leaves "?".
                    switch (val)
                    {
                        case "0000":
                            resp = "off";
                            break;
                        case "0001":
                            resp = "input";
                            break;
                        case "0002":
                            resp = "output";
                            break;
                        case "0003":
                            resp = "sensor";
                            break;
                    }
                    break;

                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Sends the exposure as four hex digits to the trigger register for the type, with a
        /// timeout stretched to cover it. The first group uses 02/05 and the second 00/0C.
        /// </summary>
        internal string CCSoftTrigger(ushort exposure, string camType)
        {
            string resp = "";
            string expRegVal = exposure.ToString("X4");
            // The timeout is exposure + 500 and never less than timeoutDefault. Exposure 60000
            // gives 60500, and exposure 10 gives timeoutDefault whenever that is above 510.
            int timeout = exposure + 500;
            if (timeout < elveTix.timeoutDefault)
                timeout = elveTix.timeoutDefault;

            switch (camType)
            {
                case "0052":
                case "00EA":
                case "0048":
                case "00E8":
                case "00E9":
                case "00F0":
                case "00EF":
                    resp = elveTix.UniversalSend("w", "02", "05", expRegVal, timeout);
                    break;
                case "00FA":
                case "00C0":
                case "0064":
                case "0024":
                case "0065":
                    resp = elveTix.UniversalSend("w", "00", "0C", expRegVal, timeout);
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            return resp;
        }

        /// <summary>
        /// Every listed type gets the same 03/00 write with a fixed 45000 timeout, longer than
        /// timeoutDefault is used for elsewhere. Unlisted types get ErrorMsg(0).
        /// </summary>
        internal string CCSaveState(string camType)
        {
            string resp = "";
            switch (camType)
            {
                case "00EC":
                case "00E9":
                case "00EA":
                case "00E8":
                case "0048":
                case "00EF":
                case "00F0":
                case "00C0":
                case "00F4":
                case "0064":
                case "0024":
                case "0052":
                case "0065":
                    resp = elveTix.UniversalSend("w", "03", "00", "0000", 45000);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// The older group writes register 04/03 with "000A" for external or "0009" for internal
        /// triggering. CCSetReadoutMode writes the same register for these types, so whichever call
        /// runs last sets its content. The newer group writes 00/0B with "0002" or "0000".
        /// </summary>
        internal string CCSetTriggerMode(bool external, string camType)
        {
            string resp = "";
            string reg = "";
            switch (camType)
            {
                case "04E6":
                case "00EA":
                case "00F4":
                case "00F0":
                case "00E8":
                case "00E9":
                case "00EF":
                    reg = "0000";
                    if (external) reg = "000A";
                    else reg = "0009";
                    resp = elveTix.UniversalSend("w", "04", "03", reg, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0064":
                case "0024":
                case "00C0":
                case "0048":
                case "0065":
                case "0052":
                    reg = "0000";
                    if (external) reg = "0002";
                    else reg = "0000";
                    resp = elveTix.UniversalSend("w", "00", "0B", reg, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Returns false for unsupported types and failed reads as well as for internal triggering,
        /// so false alone does not prove internal triggering.
        /// </summary>
        internal bool CCGetTriggerMode(string camType)
        {
            bool ext_trigger = false;
            switch (camType)
            {
                case "00F0":
                    string val = elveTix.UniversalSend("r", "05", "00", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return false;
                    }
                    ushort reg = Convert.ToUInt16(val, 16);
                    // External trigger is bit 3 of register 05/00: a reply of "0009" sets it and
                    // "0001" does not.
                    if ((ushort)(reg & 0x08) == 0x08)
                        ext_trigger = true;
                    else
                        ext_trigger = false;
                    break;
                case "00FA":
                case "00C0":
                case "0064":
                case "0065":
                case "0024":
                case "0052":
                case "0048":
                    val = elveTix.UniversalSend("r", "00", "0B", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return false;
                    }
                    // Only "0002", the value CCSetTriggerMode writes for external, counts as
                    // external.
                    if (val == "0002")
                        ext_trigger = true;
                    else
                        ext_trigger = false;
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            return ext_trigger;
        }

        /// <summary>
        /// Maps a case-insensitive mode name to a register code and writes it to 00/02, or to 04/00
        /// for "00F4" and "00F0". Each type has its own name table, and "00C0" and "0048" also
        /// depend on the interface variant. "?" returns the names valid for the type. Timeouts
        /// differ: 10000 for the first group, 4000 for "00F4", "00F0", "00FA" and "00C0", and
        /// timeoutDefault * 10 for "0048".
        /// </summary>
        internal string CCSetOutputMode(string mode, string camType)
        {
            string resp = "";
            string reg = "";
            var camBitMode = "";

            string lcaseVal = mode.ToLower();

            switch (camType)
            {
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    switch (lcaseVal)
                    {
                        case "?":
                            return "8base, 10base, 12base, 10med, 12med, 8full, 10deca";
                        case "8base":
                            reg = "0007";
                            break;
                        case "10base":
                            reg = "0006";
                            break;
                        case "12base":
                            reg = "0005";
                            break;
                        case "10med":
                            reg = "0001";
                            break;
                        case "12med":
                            reg = "0000";
                            break;
                        case "8full":
                            reg = "0003";
                            break;
                        case "10deca":
                            reg = "0004";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "00", "02", reg, 10000);
                    // A "?" reply shows CommandError and is still returned to the caller.
                    if (resp == "?")
                    {
                        CommandError();
                        break;
                    }
                    break;
                case "00F4":
                case "00F0":
                    switch (lcaseVal)
                    {
                        case "?":
                            // These two types use register 04/00, which CCSetTaps also writes for
                            // the E-series types.
                            return "base20, med30, med40";
                        case "base20":
                            reg = "0000";
                            break;
                        case "med30":
                            reg = "0001";
                            break;
                        case "med40":
                            reg = "0002";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "04", "00", reg, 4000);
                    if (resp == "?")
                    {
                        CommandError();
                        break;
                    }
                    break;
                case "00FA":
                    switch (lcaseVal)
                    {
                        case "?":
                            return "8bit, full, deca";
                        case "8bit":
                        // "8bit" and "full" share code 0, so CCGetOutputMode reads both back as
                        // "8bit".
                        case "full":
                            reg = "0000";
                            break;
                        case "deca":
                            reg = "0001";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "00", "02", reg, 4000);
                    if (resp == "?")
                    {
                        CommandError();
                        break;
                    }
                    break;
                case "00C0":
                    // Uses the VARIANT that CCGetVariant last stored on the parent instead of
                    // querying now. USB3 and GIGE use codes 0x20..0x22, and any other stored value
                    // uses the two-code table.
                    if (elveTix.VARIANT == "USB3" || elveTix.VARIANT == "GIGE")
                    {
                        switch (lcaseVal)
                        {
                            case "?":
                                return "8bit, 10bit, 12bit";
                            case "8bit":
                                reg = "0022";
                                break;
                            case "10bit":
                                reg = "0021";
                                break;
                            case "12bit":
                                reg = "0020";
                                break;
                            default:
                                ErrorMsg(1);
                                return "?";
                        }
                    }
                    else
                    {
                        switch (lcaseVal)
                        {
                            case "?":
                                return "8bit, full, deca";
                            case "8bit":
                            case "full":
                                reg = "0000";
                                break;
                            case "deca":
                                reg = "0001";
                                break;
                            default:
                                ErrorMsg(1);
                                return "?";
                        }
                    }
                    resp = elveTix.UniversalSend("w", "00", "02", reg, 4000);
                    if (resp == "?")
                    {
                        CommandError();
                        break;
                    }
                    break;
                case "0048":
                    // Unlike "00C0", this type queries the variant now, and CCGetVariant also
                    // updates elveTix.VARIANT. Any result other than USB3, GIGE or CLBASE,
                    // including "CL", "?" or "unknown", falls to the single/dual table.
                    camBitMode = CCGetVariant(camType);

                    switch (camBitMode)
                    {
                        case "USB3":
                        case "GIGE":
                            switch (lcaseVal)
                            {
                                case "?":
                                    return "12single, 10single, 8single";
                                case "12single":
                                    reg = "0000";
                                    break;
                                case "10single":
                                    reg = "0001";
                                    break;
                                case "8single":
                                    reg = "0002";
                                    break;
                                default:
                                    ErrorMsg(1);
                                    return "?";
                            }
                            break;
                        case "CLBASE":
                            switch (lcaseVal)
                            {
                                case "?":
                                    return "12med, 10med, 8full, 12base, 10base, 8base";
                                case "12med":
                                    reg = "0000";
                                    break;
                                case "10med":
                                    reg = "0001";
                                    break;
                                case "8full":
                                    reg = "0004";
                                    break;
                                case "12base":
                                    reg = "0006";
                                    break;
                                case "10base":
                                    reg = "0007";
                                    break;
                                case "8base":
                                    reg = "0008";
                                    break;
                                default:
                                    ErrorMsg(1);
                                    return "?";
                            }
                            break;
                        default:
                            switch (lcaseVal)
                            {
                                case "?":
                                    return "12single, 10single, 8single, 12dual, 10dual, 8dual";
                                case "12single":
                                    reg = "0000";
                                    break;
                                case "10single":
                                    reg = "0001";
                                    break;
                                case "8single":
                                    reg = "0003";
                                    break;
                                case "12dual":
                                    reg = "0004";
                                    break;
                                case "10dual":
                                    reg = "0005";
                                    break;
                                case "8dual":
                                    reg = "0007";
                                    break;
                                default:
                                    ErrorMsg(1);
                                    return "?";
                            }
                            break;
                    }
                    // This type's write uses ten times the default timeout.
                    resp = elveTix.UniversalSend("w", "00", "02", reg, elveTix.timeoutDefault * 10);
                    if (resp == "?")
                    {
                        CommandError();
                        break;
                    }
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reverses CCSetOutputMode's tables per type. Unknown codes give "?", and only the first
        /// group also shows CommandError for them.
        /// </summary>
        internal string CCGetOutputMode(string camType)
        {
            string val;
            string resp = "?";
            switch (camType)
            {
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    val = elveTix.UniversalSend("r", "00", "02", "0000", elveTix.timeoutDefault);
                    switch (val)
                    {
                        case "0000":
                            resp = "12med";
                            break;
                        case "0001":
                            resp = "10med";
                            break;
                        case "0003":
                            resp = "8full";
                            break;
                        case "0004":
                            resp = "10deca";
                            break;
                        case "0005":
                            resp = "12base";
                            break;
                        case "0006":
                            resp = "10base";
                            break;
                        case "0007":
                            resp = "8base";
                            break;
                        default:
                            resp = "?";
                            CommandError();
                            break;
                    }
                    break;
                case "00F0":
                    val = elveTix.UniversalSend("r", "05", "00", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        resp = "?";
                        break;
                    }
                    ushort reg = Convert.ToUInt16(val, 16);
                    // The mode is the top three bits of register 05/00: 1 is med40, 2 is med30 and
                    // 5 is base20. A reply of "A000" shifts to 5 and gives "base20". Other values
                    // keep "?" silently.
                    switch ((ushort)(reg >> 13))
                    {
                        case 1:
                            resp = "med40";
                            break;
                        case 2:
                            resp = "med30";
                            break;
                        case 5:
                            resp = "base20";
                            break;
                    }
                    break;
                case "00FA":
                    val = elveTix.UniversalSend("r", "00", "02", "0000", elveTix.timeoutDefault);
                    // Any reply other than "?" or "0000" is reported as "deca", matching the two
                    // codes CCSetOutputMode writes for this type.
                    resp = val == "?" ? "?" : val == "0000" ? "8bit" : "deca";
                    break;
                case "00C0":
                    val = elveTix.UniversalSend("r", "00", "02", "0000", elveTix.timeoutDefault);
                    // Decoding depends on the cached VARIANT, as in CCSetOutputMode, so the answer
                    // is only as current as the last CCGetVariant call.
                    if (elveTix.VARIANT == "USB3" || elveTix.VARIANT == "GIGE")
                    {
                        switch (val)
                        {
                            case "0020":
                                resp = "12bit";
                                break;
                            case "0021":
                                resp = "10bit";
                                break;
                            case "0022":
                                resp = "8bit";
                                break;
                            default:
                                resp = "?";
                                break;
                        }
                    }
                    else
                        resp = val == "?" ? "?" : val == "0000" ? "8bit" : "deca";
                    break;
                case "0048":
                    // The variant is queried before the read so the matching table decodes the
                    // register value.
                    string camBitMode = CCGetVariant(camType);
                    val = elveTix.UniversalSend("r", "00", "02", "0000", elveTix.timeoutDefault);
                    if (camBitMode == "CLBASE")
                    {
                        switch (val)
                        {
                            case "0000":
                                resp = "12med";
                                break;
                            case "0001":
                                resp = "10med";
                                break;
                            case "0004":
                                resp = "8full";
                                break;
                            case "0006":
                                resp = "12base";
                                break;
                            case "0007":
                                resp = "10base";
                                break;
                            case "0008":
                                resp = "8base";
                                break;
                            default:
                                resp = "?";
                                break;
                        }
                    }
                    else
                    {
                        switch (val)
                        {
                            case "0000":
                                resp = "12single";
                                break;
                            case "0001":
                                resp = "10single";
                                break;
                            // "0002" and "0003" both read back as "8single", because
                            // CCSetOutputMode writes "0002" on USB3/GIGE and "0003" on the other
                            // variants.
                            case "0002":
                            case "0003":
                                resp = "8single";
                                break;
                            case "0004":
                                resp = "12dual";
                                break;
                            case "0005":
                                resp = "10dual";
                                break;
                            case "0007":
                                resp = "8dual";
                                break;
                            default:
                                resp = "?";
                                break;
                        }
                    }
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Maps "fr", "tp", "tpw" and "td" to codes 0..3, or "?" to a marker that returns the names
        /// valid for the type, then writes the code to 04/03 or 00/03. Only "04E6" and the E-series
        /// group accept "td"; the others reject it with ErrorMsg(1).
        /// </summary>
        internal string CCSetReadoutMode(string rm, string camType)
        {
            string resp = "";
            string rmVal;

            rm = rm.ToLower();
            switch (rm)
            {
                case "fr":
                    rmVal = "0000";
                    break;
                case "tp":
                    rmVal = "0001";
                    break;
                case "tpw":
                    rmVal = "0002";
                    break;
                case "td":
                    rmVal = "0003";
                    break;
                case "?":
                    rmVal = "GetValid";
                    break;
                default:
                    ErrorMsg(1);
                    return "?";
            }

            switch (camType)
            {
                case "00F4":
                case "00F0":
                    if (rmVal == "GetValid")
                        return "fr, tp, tpw";

                    // Pulse-width mode needs micro minor revision 0x178 or later. This is checked
                    // against the cached elveTix.MicroMinorRev, not a fresh query.
                    if (rmVal == "0002" && Int32.Parse(elveTix.MicroMinorRev, System.Globalization.NumberStyles.HexNumber) < 0x178)
                    {
                        ErrorMsg(10);
                        return "?";
                    }
                    // If sequencer register 02/43 does not read "0001", it is enabled first and
                    // ErrorMsg(4) tells the user. That notice also raises the SDK error event and
                    // marks the last command as failed, although the mode change goes on.
                    if (rmVal == "0002" && elveTix.UniversalSend("r", "02", "43", "0000", elveTix.timeoutDefault) != "0001")
                    {
                        resp = elveTix.UniversalSend("w", "02", "43", "0001", elveTix.timeoutDefault);
                        ErrorMsg(4);
                    }
                    // Codes 0..2 are written. Code 3 ("td") gets ErrorMsg(1) on these types.
                    if (rmVal == "0000" || (rmVal == "0001") || rmVal == "0002")
                    {
                        resp = elveTix.UniversalSend("w", "04", "03", rmVal, elveTix.timeoutDefault);
                    }
                    else
                    {
                        ErrorMsg(1);
                        resp = "?";
                    }
                    break;
                case "04E6":
                case "00EA":
                case "00E8":
                case "00E9":
                case "00EF":
                    if (rmVal == "GetValid")
                        return "fr, tp, tpw, td";
                    resp = elveTix.UniversalSend("w", "04", "03", rmVal, elveTix.timeoutDefault);
                    break;
                case "0064":
                case "0024":
                case "00C0":
                case "00FA":
                case "0048":
                case "0052":
                case "0065":
                    if (rmVal == "GetValid")
                        return "fr, tp, tpw";
                    if (rmVal == "0000" || (rmVal == "0001") || rmVal == "0002")
                    {
                        // The newer group's write uses three times the default timeout.
                        resp = elveTix.UniversalSend("w", "00", "03", rmVal, elveTix.timeoutDefault * 3);
                    }
                    else
                    {
                        ErrorMsg(1);
                        resp = "?";
                    }
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Returns "fr", "tp" or "tpw", or "?" for a failed read, an unknown code or an unsupported
        /// type.
        /// </summary>
        internal string CCGetReadoutMode(string camType)
        {
            string resp = "?";
            string val;
            switch (camType)
            {
                case "00F0":
                    val = elveTix.UniversalSend("r", "05", "00", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    // Bit 0 of register 05/00 set means free run. Otherwise, firmware below 0x178
                    // can only be in "tp", and newer firmware tells "tp" from "tpw" by register
                    // 02/44: "0000" is tp and any other value is tpw.
                    if ((ushort)(Convert.ToUInt16(val, 16) & 1) == 1)
                    {
                        resp = "fr";
                    }
                    else
                    {
                        if (Int32.Parse(elveTix.MicroMinorRev, System.Globalization.NumberStyles.HexNumber) < 0x178)
                        {
                            resp = "tp";
                            break;
                        }
                        val = elveTix.UniversalSend("r", "02", "44", "0000", elveTix.timeoutDefault);
                        if (val == "?")
                        {
                            CommandError();
                            return "?";
                        }
                        if (val == "0000")
                        {
                            resp = "tp";
                        }
                        else
                        {
                            resp = "tpw";
                        }
                    }
                    break;
                case "00FA":
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "00C0":
                case "0048":
                    // resp is overwritten by the decoded name. An unknown code, including "?",
                    // returns "?" without CommandError.
                    val = resp = elveTix.UniversalSend("r", "00", "03", "0000", elveTix.timeoutDefault);
                    switch (val)
                    {
                        case "0000":
                            resp = "fr";
                            break;
                        case "0001":
                            resp = "tp";
                            break;
                        case "0002":
                            resp = "tpw";
                            break;
                        default:
                            resp = "?";
                            break;
                    }
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Only "00EA", "00E8", "00E9" and "00EF" accept taps: 1 is "0000", 2 is "0001", and 4 is
        /// "0003" for "00EF" only. After writing 04/00, it reads an exposure register back and
        /// writes the same value again.
        /// </summary>
        internal string CCSetTaps(int taps, string camType)
        {
            string resp = "";
            String val;
            switch (taps)
            {
                case 1:
                    val = "0000";
                    break;
                case 2:
                    val = "0001";
                    break;
                case 4:
                    if (camType == "00EF")
                    {
                        val = "0003";
                    }
                    else
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    break;
                default:
                    ErrorMsg(1);
                    return "?";
            }

            if (camType == "00EA" || camType == "00E8" || camType == "00E9" || camType == "00EF")
            {
                resp = elveTix.UniversalSend("w", "04", "00", val, elveTix.timeoutDefault);
                if (resp == "?")
                {
                    CommandError();
                    return "?";
                }
                // Register 02/03 is the one CCSetExpUS writes for these types. If it reads "FFFF",
                // register 02/02 is read and written back with its own value; otherwise 02/03 is
                // written back with its own value. Replies to these rewrites are ignored, and the
                // method returns the reply to the taps write.
                string response = elveTix.UniversalSend("r", "02", "03", "0000", elveTix.timeoutDefault);
                if (response == "FFFF")
                {
                    string triggerPulseWidth = elveTix.UniversalSend("r", "02", "02", "0000", elveTix.timeoutDefault);
                    elveTix.UniversalSend("w", "02", "02", triggerPulseWidth, elveTix.timeoutDefault);
                }
                else
                    elveTix.UniversalSend("w", "02", "03", response, elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Writes the exposure as four hex digits: 1000 gives "03E8". The E-series group writes it
        /// to both 02/01 and 02/03 and returns only the second reply. "00F4" and "00F0" write only
        /// 02/03.
        /// </summary>
        internal string CCSetExpUS(ushort exposure, string camType)
        {
            string resp = "";
            string expRegVal = exposure.ToString("X4");

            switch (camType)
            {
                case "00FA":
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                case "0048":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "00", "05", expRegVal, elveTix.timeoutDefault);
                    break;
                case "00EA":
                case "00E8":
                case "00E9":
                case "00EF":
                    resp = elveTix.UniversalSend("w", "02", "01", expRegVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "02", "03", expRegVal, elveTix.timeoutDefault);
                    break;
                case "00F4":
                case "00F0":
                    resp = elveTix.UniversalSend("w", "02", "03", expRegVal, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Most types get the millisecond value directly. The E-series group stores it multiplied
        /// by 100, in both 02/00 and 02/02.
        /// </summary>
        internal string CCSetExpMS(ushort exposure, string camType)
        {
            string resp = "";
            string expRegValMs = exposure.ToString("X4");
            string expRegValUs;
            // The ×100 value only fits a ushort below 656: 655 gives 65500 ("FFDC"). For 656 it
            // would be 65600, so "FFFF" is sent instead.
            if (exposure < 656)
            {
                exposure = (ushort)(exposure * 100);
                expRegValUs = exposure.ToString("X4");
            }
            else
                expRegValUs = "FFFF";

            switch (camType)
            {
                case "00EA":
                case "00E8":
                case "00E9":
                case "00EF":
                    resp = elveTix.UniversalSend("w", "02", "00", expRegValUs, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "02", "02", expRegValUs, elveTix.timeoutDefault);
                    break;
                case "00F4":
                case "00F0":
                    resp = elveTix.UniversalSend("w", "02", "02", expRegValMs, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0048":
                case "0064":
                case "0024":
                case "00C0":
                case "0052":
                case "0065":
                    resp = elveTix.UniversalSend("w", "00", "01", expRegValMs, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads the register CCSetExpMS writes for the type. A "?" reply and an unsupported type,
        /// which leaves the reply empty, both give 0.
        /// </summary>
        internal ushort CCGetExpMS(string camType)
        {
            ushort exposure = 0;
            string resp = "";

            switch (camType)
            {
                case "00EA":
                case "00E8":
                case "00E9":
                case "00EF":
                case "00F4":
                case "00F0":
                    resp = elveTix.UniversalSend("r", "02", "02", "0000", elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0048":
                case "0064":
                case "0024":
                case "00C0":
                case "0052":
                case "0065":
                    resp = elveTix.UniversalSend("r", "00", "01", "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            if (resp == "?")
                exposure = 0;
            else if (resp != "")
                exposure = (ushort)(Convert.ToUInt16(resp, 16));

            // Undoes the E-series ×100 scaling with integer division: 65500 returns 655, and the
            // saturated 65535 also returns 655.
            if (camType == "00EF" || camType == "00E8" || camType == "00E9" || camType == "00EA")
                exposure = (ushort)(exposure / 100);
            return exposure;
        }

        /// <summary>
        /// Reads the register CCSetExpUS writes (02/03 or 00/05). A "?" reply and unsupported types
        /// return 0, so 0 is also the error value.
        /// </summary>
        internal ushort CCGetExpUS(string camType)
        {
            ushort exposure = 0;
            string resp = "";

            switch (camType)
            {
                case "00EA":
                case "00E8":
                case "00E9":
                case "00EF":
                case "00F4":
                case "00F0":
                    resp = elveTix.UniversalSend("r", "02", "03", "0000", elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0048":
                case "0064":
                case "0024":
                case "00C0":
                case "0052":
                case "0065":
                    resp = elveTix.UniversalSend("r", "00", "05", "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }

            if (resp == "?")
                exposure = 0;
            else if (resp != "")
                exposure = (ushort)(Convert.ToUInt16(resp, 16));

            return exposure;
        }

        /// <summary>
        /// Turns one correction kind on or off, chosen case-insensitively from "p", "c", "r" and,
        /// on "0048", "qp". E-series and the "0048"/"00F4"/"00F0"/"00EF" group encode kind and
        /// state in one code written to 04/1c. The newer group has one register per kind (00/60,
        /// 00/61, 00/62) holding 1 or 0. "00FA" and "00C0" support only "p", through 00/50.
        /// </summary>
        internal string CCEnableDefectCorrection(string type, bool enable, string camType)
        {
            string resp = "";
            string reg1Val = "";
            string expModeVal;

            type = type.ToLower();
            switch (camType)
            {
                case "00EA":
                case "00E9":
                case "00E8":
                    switch (type)
                    {
                        case "p":
                            // These three types have no "r" or "qp". Their codes 5/6 and 4/3 go to
                            // 04/1c with three times the default timeout.
                            if (enable) expModeVal = "0005";
                            else expModeVal = "0006";
                            break;
                        case "c":
                            if (enable) expModeVal = "0004";
                            else expModeVal = "0003";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "04", "1c", expModeVal, elveTix.timeoutDefault * 3);
                    break;
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    if (enable) reg1Val = "0001";
                    else reg1Val = "0000";

                    string reg2Val;
                    switch (type)
                    {
                        case "p":
                            reg2Val = "60";
                            break;
                        case "c":
                            reg2Val = "61";
                            break;
                        case "r":
                            reg2Val = "62";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "00", reg2Val, reg1Val, elveTix.timeoutDefault * 3);
                    break;
                case "0048":
                case "00F4":
                case "00F0":
                case "00EF":
                    switch (type)
                    {
                        case "p":
                            // "p" off is "0006" here, the same code "qp" off uses on "0048".
                            if (enable) expModeVal = "0002";
                            else expModeVal = "0006";
                            break;
                        case "c":
                            if (enable) expModeVal = "0001";
                            else expModeVal = "0003";
                            break;
                        case "r":
                            // "00EF" has no "r", and only "0048" has "qp"; both cases get
                            // ErrorMsg(1).
                            if (camType == "00EF")
                            {
                                ErrorMsg(1);
                                return "?";
                            }
                            if (enable) expModeVal = "000A";
                            else expModeVal = "000B";
                            break;
                        case "qp":
                            if (camType == "0048")
                            {
                                if (enable) expModeVal = "001E";
                                else expModeVal = "0006";
                            }
                            else
                            {
                                ErrorMsg(1);
                                return "?";
                            }
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    resp = elveTix.UniversalSend("w", "04", "1c", expModeVal, elveTix.timeoutDefault * 3);
                    break;
                case "00FA":
                case "00C0":
                    if (type == "p")
                    {
                        if (enable)
                        {
                            reg1Val = "0001";
                        }
                        else
                        {
                            reg1Val = "0000";
                        }
                    }
                    else
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    resp = elveTix.UniversalSend("w", "00", "50", reg1Val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Returns the enabled kinds as letters joined together, for example "cp", or "" when none
        /// is on. The letter order depends on the type.
        /// </summary>
        internal string CCGetDefectCorrections(string camType)
        {
            string resp = "";
            string val;
            switch (camType)
            {
                case "00F0":
                    val = elveTix.UniversalSend("r", "05", "00", "0001", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    // Bits 4..6 of register 05/00 index 0001 map to c, p and r. A reply of "0030"
                    // becomes 3 after the shift and mask and returns "cp".
                    ushort reg = (ushort)(Convert.ToUInt16(val, 16) >> 4 & 0x7);
                    if ((reg & 0x01) == 0x01) resp += "c";
                    if ((reg & 0x02) == 0x02) resp += "p";
                    if ((reg & 0x04) == 0x04) resp += "r";
                    break;
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    // Each per-kind register is read on its own. A "?" reply counts as off and
                    // does not show CommandError.
                    if (elveTix.UniversalSend("r", "00", "60", "0000", elveTix.timeoutDefault) == "0001")
                        val = "p";
                    else
                        val = "";
                    resp = resp + val;
                    resp += elveTix.UniversalSend("r", "00", "61", "0000", elveTix.timeoutDefault) == "0001" ? "c" : "";
                    resp += elveTix.UniversalSend("r", "00", "62", "0000", elveTix.timeoutDefault) == "0001" ? "r" : "";
                    break;
                case "0048":
                    val = elveTix.UniversalSend("r", "FE", "03", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    // Register FE/03 bits 0..2 map to p, c and r in that order: "0005" gives "pr".
                    ushort resp2 = Convert.ToUInt16(val, 16);
                    if ((resp2 & 0x01) == 0x01) resp += "p";
                    if ((resp2 & 0x02) == 0x02) resp += "c";
                    if ((resp2 & 0x04) == 0x04) resp += "r";
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Returns the hex reply as an int, or -100 for an unsupported type or a "?" reply. Type
        /// "0065" reads 00/7b, the register CCGetTECPCBTemp reads for that type.
        /// </summary>
        internal int CCReadCameraTemperature(string camType)
        {
            string val = "";
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00F4":
                case "0064":
                case "0024":
                case "0052":
                case "00C0":
                case "0048":
                    val = elveTix.UniversalSend("r", "04", "07", "0000", elveTix.timeoutDefault);
                    break;
                case "0065":
                    val = elveTix.UniversalSend("r", "00", "7b", "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    return -100;
            }
            if (val == "?")
            {
                CommandError();
                return -100;
            }

            return Int32.Parse(val, System.Globalization.NumberStyles.HexNumber);
        }

        #endregion

        #region Analog Gains

        /// <summary>
        /// Checks the gain against each type's allowed values, then writes it as four hex digits to
        /// 00/21. "00F0" instead writes the same value to eight registers and returns only the last
        /// reply.
        /// </summary>
        internal string CCSetAnalogGain(int gain, string camType)
        {
            string resp = "";
            string gainVal;
            switch (camType)
            {
                case "0064":
                case "0024":
                    // Accepts 1..99: 50 gives "0032".
                    if (gain > 0 && gain < 100)
                    {
                        gainVal = gain.ToString("X4");
                        break;
                    }
                    else
                    {
                        ErrorMsg(1);
                        return "?";
                    }

                case "0065":
                    // Casting to uint turns negatives into huge values, so this accepts exactly
                    // 0..3 and 26.
                    if ((uint)gain > 3 && gain != 26)
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    gainVal = gain.ToString("X4");
                    break;
                case "00FA":
                    // (uint)(gain - 1) > 1 rejects everything except 1 and 2, since 0 and
                    // negatives wrap high. The other two checks let 4 and 8 through as well.
                    if ((uint)(gain - 1) > 1 && gain != 4 && gain != 8)
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    gainVal = gain.ToString("X4");
                    break;
                case "00C0":
                    switch (gain)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 4:
                        case 8:
                            gainVal = gain.ToString("X4");
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;
                case "00F0":
                    // Range 0..1023: 1023 gives "03FF".
                    if (gain < 0 || gain >= 1024)
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    gainVal = gain.ToString("X4");
                    resp = elveTix.UniversalSend("w", "00", "01", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "00", "09", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "00", "21", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "00", "29", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "01", "01", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "01", "09", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "01", "21", gainVal, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "01", "29", gainVal, elveTix.timeoutDefault);
                    return resp;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            resp = elveTix.UniversalSend("w", "00", "21", gainVal, elveTix.timeoutDefault);
            return resp;
        }

        /// <summary>
        /// Converts a decimal gain to a register code for "0064" and "0024" only. The number stored
        /// in elveTix.UNIVERSAL_SENSOR by CCGetUniversalSensor picks the conversion. Other sensor
        /// numbers get ErrorMsg(0) and "?".
        /// </summary>
        internal string CCSetAnalogGainX(decimal gain, string camType)
        {
            string resp = "?";
            var gainVal = "";

            if (camType == "0064" || camType == "0024")
            {
                int valToSend;
                switch (elveTix.UNIVERSAL_SENSOR)
                {
                    case 65:
                        // Sensor 65 uses code = gain × 4 − 3, clamped to 0..21. Gain 2.5 gives 7
                        // ("0007"), 0.5 gives −1 raised to 0, and 7 gives 25 cut to 21.
                        // Convert.ToInt32 rounds halves to even, so 1.125 × 4 = 4.5 becomes 4 and
                        // code 1.
                        valToSend = Convert.ToInt32(gain * 4) - 3;
                        valToSend = (valToSend < 0) ? 0 : valToSend;
                        valToSend = (valToSend > 21) ? 21 : valToSend;
                        gainVal = valToSend.ToString("X4");

                        resp = elveTix.UniversalSend("w", "00", "21", gainVal, elveTix.timeoutDefault);
                        break;

                    case 103:
                    case 152:
                        // Picks the largest table key not above the gain, since gain − min(gain −
                        // k) equals max k. A gain below every key leaves the filtered sequence
                        // empty, and Min throws InvalidOperationException.
                        decimal gainKey = gain - CONST.DecimalGainToValue103.Keys.Where(k => k <= gain).Min(k => gain - k);
                        valToSend = CONST.DecimalGainToValue103[gainKey];
                        // Codes below 5 are raised to 5 before sending.
                        valToSend = (valToSend < 5) ? 5 : valToSend;
                        gainVal = valToSend.ToString("X4");

                        resp = elveTix.UniversalSend("w", "00", "21", gainVal, elveTix.timeoutDefault);
                        break;
                    default:
                        ErrorMsg(0);
                        resp = "?";
                        break;
                }

                return resp;
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }

            return resp;
        }

        /// <summary>
        /// Reverses CCSetAnalogGainX. Sensor 65 gives (code + 3) × 0.25, so code 7 returns 2.5.
        /// Sensors 103 and 152 return the table key whose value equals the code. Other types, other
        /// sensors and a "?" reply return -1.
        /// </summary>
        internal decimal CCGetAnalogGainX(string camType)
        {
            decimal dec_ana_gain = -1;
            if (camType == "0064" || camType == "0024")
            {
                int val_ana_gain;
                string resp = elveTix.UniversalSend("r", "00", "21", "0000", elveTix.timeoutDefault);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                val_ana_gain = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                switch (elveTix.UNIVERSAL_SENSOR)
                {
                    case 65:
                        dec_ana_gain = (val_ana_gain + 3) * 0.25m;
                        break;
                    case 103:
                    case 152:
                        dec_ana_gain = CONST.DecimalGainToValue103.Keys[CONST.DecimalGainToValue103.IndexOfValue(val_ana_gain)];
                        break;
                    default:
                        ErrorMsg(0);
                        break;
                }
            }
            else
            {
                ErrorMsg(0);
            }

            return dec_ana_gain;
        }

        /// <summary>
        /// Reads the raw gain code: 00/21 for the newer types, or 00/01 for "00F0", the first of
        /// the eight registers CCSetAnalogGain writes. Returns -1 on failure or for an unsupported
        /// type.
        /// </summary>
        internal int CCGetAnalogGain(string camType)
        {
            int gain;
            string val;
            switch (camType)
            {
                case "00C0":
                case "00FA":
                case "0064":
                case "0024":
                case "0065":
                    val = elveTix.UniversalSend("r", "00", "21", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = Convert.ToInt32(val, 16);
                    break;
                case "00F0":
                    val = elveTix.UniversalSend("r", "00", "01", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = Convert.ToInt32(val, 16);
                    break;
                default:
                    ErrorMsg(0);
                    gain = -1;
                    break;
            }
            return gain;
        }

        #endregion

        #region Hot Pixel Correction

        /// <summary>
        /// Writes 1 or 0 to the corrector enable register, 04/A0 or 00/A0 depending on the type.
        /// </summary>
        internal string CCEnableHotPixelCorrector(bool enable, string camType)
        {
            string resp = "";
            string val = "";
            val = enable ? "0001" : "0000";

            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "04", "A0", val, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    resp = elveTix.UniversalSend("w", "00", "A0", val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads the same register. Any reply other than "0001", including "?", counts as disabled,
        /// with no CommandError.
        /// </summary>
        internal bool CCGetHotPixelCorrectorStatus(string camType)
        {
            bool status = false;
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    status = elveTix.UniversalSend("r", "04", "A0", "0000", elveTix.timeoutDefault) == "0001";
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    status = elveTix.UniversalSend("r", "00", "A0", "0000", elveTix.timeoutDefault) == "0001";
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            return status;
        }

        internal string CCSetHotPixelType(bool mono, string camType)
        {
            string resp = "";
            // Mono maps to 0 and non-mono to 1, then "00F0" swaps them. Mono is therefore "0001"
            // on "00F0" and "0000" on the other types.
            int ch = mono ? 0 : 1;
            if (camType == "00F0")
                ch = 1 - ch;
            string sval = ch.ToString("X4");
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "04", "A1", sval, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    resp = elveTix.UniversalSend("w", "00", "A1", sval, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Returns true when the register holds the value CCSetHotPixelType writes for mono = true:
        /// "0001" on "00F0" and "0000" elsewhere. A "?" reply gives false.
        /// </summary>
        internal bool CCGetHotPixelType(string camType)
        {
            bool color = false;
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    color = elveTix.UniversalSend("r", "04", "A1", "0000", elveTix.timeoutDefault) == (camType == "00F0" ? "0001" : "0000");
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    color = elveTix.UniversalSend("r", "00", "A1", "0000", elveTix.timeoutDefault) == "0000";
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            return color;
        }

        /// <summary>
        /// Writes the threshold as four hex digits. "0048" uses register FE/6C instead of an A2
        /// register.
        /// </summary>
        internal string CCSetHotPixelThreshold(ushort Threshold, string camType)
        {
            string resp = "";
            string sval = Threshold.ToString("X4");
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "04", "A2", sval, elveTix.timeoutDefault);
                    break;
                case "0048":
                    resp = elveTix.UniversalSend("w", "FE", "6C", sval, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("w", "00", "A2", sval, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads the threshold from the same registers. An unsupported type leaves val empty and
        /// returns 0, and so does a "?" reply.
        /// </summary>
        internal ushort CCGetHotPixelThreshold(string camType)
        {
            string val = "";
            ushort thresh = 0;
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00C0":
                    val = elveTix.UniversalSend("r", "04", "A2", "0000", elveTix.timeoutDefault);
                    break;
                case "0048":
                    val = elveTix.UniversalSend("r", "FE", "6C", "0000", elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    val = elveTix.UniversalSend("r", "00", "A2", "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            if (val == "?")
            {
                CommandError();
                return 0;
            }
            if (val != "") thresh = Convert.ToUInt16(val, 16);

            return thresh;
        }

        #endregion

        #region Trigger and Strobe

        /// <summary>
        /// Writes trigger polarity: a read-modify-write of one bit for "00F0", and a plain 1 or 0
        /// to 00/06 for the other listed types.
        /// </summary>
        internal string CCSetTriggerPolarity(bool high, string camType)
        {
            string resp = "";
            ushort ch = (ushort)(high ? 1 : 0);
            switch (camType)
            {
                case "00F0":
                    // "00F0" keeps polarity in bit 15 of FE/5A, so the register is read and only
                    // that bit changes: high clears it and low sets it. A reply of "1234" with low
                    // polarity is written back as "9234".
                    resp = elveTix.UniversalSend("r", "FE", "5A", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    int reg = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                    if (ch == 1)
                        reg = reg & 0x7FFF;
                    else
                        reg = reg | 0x8000;
                    string sval = reg.ToString("X4");
                    resp = elveTix.UniversalSend("w", "FE", "5A", sval, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                case "00C0":
                    // sval is declared in the "00F0" section. Sections of a C# switch share one
                    // scope, so here it is only assigned.
                    sval = ch.ToString("X4");
                    resp = elveTix.UniversalSend("w", "00", "06", sval, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// For "00F0", high means bit 15 of FE/5A is clear, matching the setter. The other types
        /// report high only for "0001", and a "?" reply there gives false silently.
        /// </summary>
        internal bool CCGetTriggerPolarity(string camType)
        {
            string resp;
            bool high = false;
            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("r", "FE", "5A", "0000", elveTix.timeoutDefault);
                    if (resp != "?")
                        high = (Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) & 0x8000) == 0;
                    else
                        CommandError();
                    break;
                case "00FA":
                case "0052":
                case "00C0":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    resp = elveTix.UniversalSend("r", "00", "06", "0000", elveTix.timeoutDefault);
                    if (resp == "0001")
                        high = true;
                    else
                        high = false;
                    break;
                default:
                    ErrorMsg(0);
                    high = false;
                    break;
            }
            return high;
        }

        /// <summary>
        /// Sets strobe polarity: "0048" and "00F0" write 1 or 0 to 04/0e, "00FA" and "00C0" change
        /// one bit of 00/0d by read-modify-write, and the newer group writes 00/04.
        /// </summary>
        internal string CCSetStrobePolarity(bool high, string camType)
        {
            string resp = "";
            string val;
            int lval = 0;
            if (high)
                lval = 1;

            switch (camType)
            {
                case "0048":
                case "00F0":
                    val = lval.ToString("X4");
                    resp = elveTix.UniversalSend("w", "04", "0e", val, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "00C0":
                    resp = elveTix.UniversalSend("r", "00", "0d", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    int reg = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                    // High sets bit 2 and low clears it with mask 0xFFFB: "0009" becomes "000D"
                    // for high.
                    if (lval == 1)
                        reg = (reg | 0x0004);
                    else
                        reg = (reg & 0xFFFB);
                    val = reg.ToString("X4");
                    resp = elveTix.UniversalSend("w", "00", "0d", val, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("w", "00", "04", high ? "0001" : "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads strobe polarity per type. Unlisted types report ErrorMsg(0) and false.
        /// </summary>
        internal bool CCGetStrobePolarity(string camType)
        {
            string resp;
            bool high = false;
            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("r", "FE", "01", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    // On "00F0", high is reported when bit 7 (0x0080) of FE/01 is clear.
                    high = (Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) & 0x0080) == 0;
                    break;
                case "0048":
                    resp = elveTix.UniversalSend("r", "04", "0E", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    high = (resp == "0001");
                    break;
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    resp = elveTix.UniversalSend("r", "00", "04", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    high = (resp == "0001");
                    break;

                default:
                    ErrorMsg(0);
                    break;
            }
            return high;
        }

        #endregion

        #region Shading

        /// <summary>
        /// Shading registers are group 5A for "00F0" and 6A for "0064" and "00C0". Index 04 holds
        /// the enable flag and index 00 the table number.
        /// </summary>
        internal string CCEnableShading(bool enable, string camType)
        {
            string resp = "";
            string val = (enable) ? "0001" : "0000";
            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("w", "5A", "04", val, elveTix.timeoutDefault);
                    break;
                case "0064":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "6A", "04", val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        internal bool CCGetShadingStatus(string camType)
        {
            bool en = false;
            string resp;
            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("r", "5A", "04", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    break;
                case "0064":
                case "00C0":
                    resp = elveTix.UniversalSend("r", "6A", "04", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    break;
                default:
                    ErrorMsg(0);
                    return false;
            }
            // Only a value equal to 1 counts as enabled. A non-hex reply other than "?" would make
            // the parse throw.
            en = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) == 1;

            return en;
        }

        /// <summary>
        /// Table numbers are 1-based for callers and 0-based on the camera: table 3 is written as
        /// "0002". The limits are 10 tables for "00F0", 8 for "00C0" and 9 for "0064". "00F0" also
        /// needs micro minor revision 0x185 or later, which is queried before the type switch.
        /// </summary>
        internal string CCSetShadingTable(int table, string camType)
        {
            if (camType == "00F0" && Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) < 0x185)
            {
                ErrorMsg(5);
                return "?";
            }
            string camCode;
            int maxTables;
            switch (camType)
            {
                case "00F0":
                    camCode = "5A";
                    maxTables = 10;
                    break;
                case "00C0":
                    camCode = "6A";
                    maxTables = 8;
                    break;
                case "0064":
                    camCode = "6A";
                    maxTables = 9;
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            string val;
            if (table > 0 && table <= maxTables)
            {
                table--;
                val = table.ToString("X4");
            }
            else
            {
                ErrorMsg(1);
                return "?";
            }
            return elveTix.UniversalSend("w", camCode, "00", val, elveTix.timeoutDefault);
        }

        internal int CCGetShadingTable(string camType)
        {
            string camCode;
            switch (camType)
            {
                case "00F0":
                    camCode = "5A";
                    break;
                case "0064":
                case "00C0":
                    camCode = "6A";
                    break;
                default:
                    ErrorMsg(0);
                    return -1;
            }

            string resp = elveTix.UniversalSend("r", camCode, "00", "0000", elveTix.timeoutDefault);
            if (resp == "?")
            {
                CommandError();
                return -1;
            }
            // Adds 1 back so the result matches the numbering CCSetShadingTable takes: a reply of
            // "0002" returns 3.
            return Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) + 1;
        }

        /// <summary>
        /// Opens the shading-generation form modally for the parent and disposes of it after it
        /// closes. It returns "!" whatever happened inside the form.
        /// </summary>
        internal string CCGenerateShading(string camType)
        {
            string resp = "";
            switch (camType)
            {
                case "0064":
                case "00F0":
                case "00C0":
                    frmGenerateShading frmGenShading = new frmGenerateShading(elveTix);
                    frmGenShading.ShowDialog();
                    frmGenShading.Dispose();
                    resp = "!";
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            return resp;
        }

        #endregion

        #region Digital Gain and Offset

        /// <summary>
        /// The register depends on the type: "00F0" writes codes 5 (on) and 6 (off) to 04/04,
        /// "00FA" and "00C0" write 1 or 0 to 04/38, and the newer group writes 1 or 0 to 00/0E.
        /// </summary>
        internal string CCEnableDigitalGain(bool enable, string camType)
        {
            string resp = "";
            string reg1Val = "0000";

            switch (camType)
            {
                case "00F0":
                    if (enable)
                        resp = elveTix.UniversalSend("w", "04", "04", "0005", elveTix.timeoutDefault);
                    else
                        resp = elveTix.UniversalSend("w", "04", "04", "0006", elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "00C0":
                    if (enable) reg1Val = "0001";
                    resp = elveTix.UniversalSend("w", "04", "38", reg1Val, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    if (enable) reg1Val = "0001";
                    resp = elveTix.UniversalSend("w", "00", "0E", reg1Val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reports enabled only when the register value is 1. "00F0" shares the 04/38 read with
        /// "00FA" and "00C0".
        /// </summary>
        internal bool CCGetDigitalGainStatus(string camType)
        {
            bool enabled = false;
            string resp;
            switch (camType)
            {
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("r", "00", "0E", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    enabled = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) == 1;
                    break;
                case "00FA":
                case "00F0":
                case "00C0":
                    resp = elveTix.UniversalSend("r", "04", "38", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return false;
                    }
                    enabled = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) == 1;
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            return enabled;
        }

        /// <summary>
        /// Converts a non-negative gain to a fixed-point code. "0048" uses gain × 16 − 1, clamped
        /// to 0..255 and written to four registers 00/30..00/33. The other types use gain × 4096,
        /// capped at 65535. Negative gains give ErrorMsg(1).
        /// </summary>
        internal string CCSetDigitalGain(float gain, string camType)
        {
            string resp = "";
            string val;
            int dg;

            if (gain < 0)
            {
                ErrorMsg(1);
                return "?";
            }
            if (camType == "0048")
            {
                // Example: 2.0 gives 31 ("001F"). 20.0 gives 319, cut to 255, and 0.05 gives −0.2,
                // which truncates toward zero to 0.
                dg = (int)(gain * 16 - 1);
                if (dg > 255) dg = 255;
                if (dg < 0) dg = 0;

            }
            else
            {
                // Example: 1.5 gives 6144 ("1800"), and 16.0 would give 65536, so it is capped at
                // 65535 ("FFFF").
                dg = (int)(gain * 4096);
                if (dg > 65535) dg = 65535;
            }
            val = dg.ToString("X4");

            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("w", "04", "24", val, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("w", "00", "13", val, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "04", "36", val, elveTix.timeoutDefault);
                    break;
                case "0048":
                    // The first three replies are ignored. Only the 00/33 reply is returned, and
                    // CCGetDigitalGain reads that same register back.
                    elveTix.UniversalSend("w", "00", "30", val, elveTix.timeoutDefault);
                    elveTix.UniversalSend("w", "00", "31", val, elveTix.timeoutDefault);
                    elveTix.UniversalSend("w", "00", "32", val, elveTix.timeoutDefault);
                    resp = elveTix.UniversalSend("w", "00", "33", val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reverses the conversions: "0048" returns (code + 1) / 16, so "001F" gives 2.0, and the
        /// other types return code / 4096, so "1800" gives 1.5. -1 marks a failed read or an
        /// unsupported type.
        /// </summary>
        internal float CCGetDigitalGain(string camType)
        {
            string val = "";
            float gain = 0;
            switch (camType)
            {
                case "0048":
                    val = elveTix.UniversalSend("r", "00", "33", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = (Int32.Parse(val, System.Globalization.NumberStyles.HexNumber) + 1f) / 16f;
                    break;
                case "00F0":
                    val = elveTix.UniversalSend("r", "04", "24", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = (Int32.Parse(val, System.Globalization.NumberStyles.HexNumber) / 4096f);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    val = elveTix.UniversalSend("r", "00", "13", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = (Int32.Parse(val, System.Globalization.NumberStyles.HexNumber) / 4096f);
                    break;
                case "00FA":
                case "00C0":
                    val = elveTix.UniversalSend("r", "04", "36", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    gain = (Int32.Parse(val, System.Globalization.NumberStyles.HexNumber) / 4096f);
                    break;
                default:
                    ErrorMsg(0);
                    gain = -1;
                    break;
            }
            return gain;
        }

        /// <summary>
        /// Encodes the offset as sign and magnitude: the magnitude is capped at 256 and bit 15 is
        /// set for negatives. −10 becomes "800A", −300 becomes "8100" and 300 becomes "0100".
        /// </summary>
        internal string CCSetDigitalOffset(int offset, string camType)
        {
            string resp = "";
            string val;
            bool negative = false;
            if (offset < 0)
            {
                negative = true;
                offset = Math.Abs(offset);
            }
            if (offset > 256)
                offset = 256;
            if (negative)
                offset = offset | 0x8000;
            val = offset.ToString("X4");

            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("w", "04", "30", val, elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("w", "00", "14", val, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "00C0":
                    resp = elveTix.UniversalSend("w", "04", "37", val, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Decodes sign and magnitude: "800A" gives −10 and "000A" gives 10. An unsupported type or
        /// a "?" reply returns -100 with no separate error flag, and that is also a value the
        /// setter can produce.
        /// </summary>
        internal int CCGetDigitalOffset(string camType)
        {
            int offset = -100;
            string val = "?";
            switch (camType)
            {
                case "00F0":
                    val = elveTix.UniversalSend("r", "04", "30", "0000", elveTix.timeoutDefault);
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    val = elveTix.UniversalSend("r", "00", "14", "0000", elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "00C0":
                    val = elveTix.UniversalSend("r", "04", "37", "0000", elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }

            if (val != "?")
            {
                offset = Int32.Parse(val, System.Globalization.NumberStyles.HexNumber);

                if ((offset & 0x8000) == 0x8000)
                {
                    offset = offset & 0x7FFF;
                    offset *= -1;
                }
            }
            return offset;
        }

        #endregion

        #region Factory State

        /// <summary>
        /// Sends 03/02 with a 30000 timeout. camType is not used, so every type gets the same
        /// command.
        /// </summary>
        internal string CCRestoreFactoryState(string camType)
        {
            return elveTix.UniversalSend("w", "03", "02", "0000", 30000);  //30sec timeout
        }

        #endregion

        #region Thermoelectric Cooling (TEC)

        /// <summary>
        /// Accepts 5..30 normally. In production mode any positive value outside that range, such
        /// as 40 or 2, is also allowed, while 0 and negatives are still rejected. The camera must
        /// also pass CCIsTEC, which costs one extra read of 04/39.
        /// </summary>
        internal string CCSetTECTargetTemp(int temp, string camType)
        {
            string resp = "";
            if (temp > 30 || temp < 5)
            {
                if (!(elveTix.productionMode && temp > 0))
                {
                    ErrorMsg(6);
                    return "?";
                }
            }
            if (CCIsTEC(camType))
            {
                switch (camType)
                {
                    case "0052":
                    case "0064":
                    case "0024":
                    case "0065":
                        // The target is sent as four hex digits: 25 gives "0019".
                        resp = elveTix.UniversalSend("w", "00", "70", temp.ToString("X4"), elveTix.timeoutDefault);
                        break;
                    case "00F0":
                        resp = elveTix.UniversalSend("w", "04", "34", temp.ToString("X4"), elveTix.timeoutDefault);
                        break;
                    default:
                        ErrorMsg(0);
                        resp = "?";
                        break;
                }
            }
            else
            {
                ErrorMsg(3);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns the target temperature as an int parsed from the hex reply. A non-TEC camera, an
        /// unsupported type and a "?" reply all leave -100.
        /// </summary>
        internal int CCGetTECTargetTemp(string camType)
        {
            string resp = "";
            int tec_temp = -100;
            if (CCIsTEC(camType))
            {
                switch (camType)
                {
                    case "0052":
                    case "0064":
                    case "0024":
                    case "0065":
                        resp = elveTix.UniversalSend("r", "00", "70", "0000", elveTix.timeoutDefault);
                        if (resp == "?")
                        {
                            CommandError();
                            return -100;
                        }
                        break;
                    case "00F0":
                        resp = elveTix.UniversalSend("r", "04", "34", "0000", elveTix.timeoutDefault);
                        if (resp == "?")
                        {
                            CommandError();
                            return -100;
                        }
                        break;
                    default:
                        ErrorMsg(0);
                        break;
                }
            }
            else
                ErrorMsg(3);

            // Only a real reply is parsed, so every failure path ends at -100.
            if (resp != "" && resp != "?")
                tec_temp = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            return tec_temp;
        }

        /// <summary>
        /// Checks the TEC bit 0x0200 of 04/39 directly, as CCIsTEC does, then reads the sensor
        /// temperature for the type.
        /// </summary>
        internal int CCGetTECSensorTemp(string camType)
        {
            string resp = "";
            int sensor_temp = -100;

            resp = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
            if (resp == "?")
            {
                CommandError();
                return -100;
            }
            if ((Convert.ToUInt16(resp, 16) & 0x0200) != 0)
            {
                switch (camType)
                {
                    case "0064":
                    case "0024":
                    case "0065":
                        resp = elveTix.UniversalSend("r", "00", "79", "0000", elveTix.timeoutDefault);
                        if (resp == "?")
                        {
                            CommandError();
                            return -100;
                        }
                        // For these types the raw value is halved with integer division: "0051"
                        // (81) gives 40. "00F0" returns its raw value unchanged.
                        sensor_temp = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) / 2;
                        break;
                    case "00F0":
                        resp = elveTix.UniversalSend("r", "5C", "02", "0000", elveTix.timeoutDefault);
                        if (resp == "?")
                        {
                            CommandError();
                            return -100;
                        }
                        sensor_temp = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                        break;
                    default:
                        ErrorMsg(0);
                        break;
                }
            }
            else
                ErrorMsg(3);
            return sensor_temp;
        }

        /// <summary>
        /// Same capability check, then reads the board temperature from 04/08 for "00F0" or from
        /// 00/7b for the newer group. Returns -100 on failure or for a non-TEC camera.
        /// </summary>
        internal int CCGetTECPCBTemp(string camType)
        {
            string resp = "?";
            int pcb_temp = -100;

            resp = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
            if (resp == "?")
            {
                CommandError();
                return -100;
            }
            if ((Convert.ToUInt16(resp, 16) & 0x0200) != 0)
            {
                switch (camType)
                {
                    case "00F0":
                        resp = elveTix.UniversalSend("r", "04", "08", "0000", elveTix.timeoutDefault);
                        break;
                    case "0064":
                    case "0024":
                    case "0065":
                        resp = elveTix.UniversalSend("r", "00", "7b", "0000", elveTix.timeoutDefault);
                        break;
                    default:
                        ErrorMsg(0);
                        break;
                }
                if (resp == "?")
                {
                    CommandError();
                    return -100;
                }
                pcb_temp = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
                ErrorMsg(3);
            return pcb_temp;
        }

        /// <summary>
        /// Checks the capability bit, then writes "0001" or "0000" to 04/0A for "00F0" or to 00/71
        /// for the newer group. A non-TEC camera or a failed capability read returns "?".
        /// </summary>
        internal string CCEnableTEC(bool enable, string camType)
        {
            string resp = "?";

            string value = (enable) ? "0001" : "0000";

            resp = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
            if (resp == "?")
            {
                CommandError();
                return "?";
            }
            if ((Convert.ToUInt16(resp, 16) & 0x0200) != 0)
            {
                switch (camType)
                {
                    case "00F0":
                        resp = elveTix.UniversalSend("w", "04", "0A", value, elveTix.timeoutDefault);
                        break;
                    case "0064":
                    case "0024":
                    case "0065":
                        resp = elveTix.UniversalSend("w", "00", "71", value, elveTix.timeoutDefault);
                        break;
                    default:
                        ErrorMsg(0);
                        resp = "?";
                        break;
                }
            }
            else
            {
                ErrorMsg(3);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns false for a non-TEC camera, a failed read or TEC off.
        /// </summary>
        internal bool CCGetTECStatus(string camType)
        {
            bool tec_stat = false;
            string val;

            if (CCIsTEC(camType))
            {
                switch (camType)
                {
                    case "0052":
                    case "0064":
                    case "0024":
                    case "0065":
                        val = elveTix.UniversalSend("r", "00", "71", "0000", elveTix.timeoutDefault);
                        if (val == "?")
                        {
                            CommandError();
                            return false;
                        }
                        tec_stat = (val == "0001");
                        break;
                    case "00F0":
                        val = elveTix.UniversalSend("r", "04", "0A", "0000", elveTix.timeoutDefault);
                        if (val == "?")
                        {
                            CommandError();
                            return false;
                        }
                        // "00F0" counts any nonzero value as on. The newer group needs exactly
                        // "0001".
                        tec_stat = Int32.Parse(val, System.Globalization.NumberStyles.HexNumber) > 0;
                        break;
                    default:
                        ErrorMsg(0);
                        break;
                }
            }
            else
                ErrorMsg(3);

            return tec_stat;
        }

        /// <summary>
        /// Only "00F0", "0052", "0064", "0024" and "0065" can be TEC cameras. For them, bit 9
        /// (0x0200) of register 04/39 decides. CCGetVariant reads the low four bits of the same
        /// register, so "0203" is a TEC camera with variant code 3.
        /// </summary>
        internal bool CCIsTEC(string camType)
        {
            if (camType == "00F0" || camType == "0052" || camType == "0064" || camType == "0024" || camType == "0065")
            {
                string val = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
                if (val == "?")
                {
                    CommandError();
                    return false;
                }
                return ((Convert.ToUInt16(val, 16) & 0x0200) != 0);
            }
            else
                return false;
        }

        #endregion

        #region Universal Sensor Board Commands

        /// <summary>
        /// Works only when the parent's CAMERATYPE is "0064", so CCGetCameraType must run first.
        /// Reads 07/00 index 0020 and parses it as a decimal number straight into
        /// elveTix.UNIVERSAL_SENSOR: "0065" becomes 65 and "0103" becomes 103, values
        /// CCSetAnalogGainX switches on.
        /// </summary>
        internal int CCGetUniversalSensor()
        {
            if (elveTix.CAMERATYPE == "0064")
            {
                // TryParse sets its out argument to 0 when it fails, so a bad reply still
                // overwrites UNIVERSAL_SENSOR with 0 before -1 is returned.
                if (Int32.TryParse(elveTix.UniversalSend("r", "07", "00", "0020", elveTix.timeoutDefault), out elveTix.UNIVERSAL_SENSOR))
                    return elveTix.UNIVERSAL_SENSOR;
                return -1;
            }
            ErrorMsg(0);
            return -1;
        }

        #endregion

        #region Variant Commands

        /// <summary>
        /// Decodes the interface variant from the low four bits of 04/39 and stores the result,
        /// including "?" or "unknown", in elveTix.VARIANT. "00F0" below micro minor revision 0x72
        /// is unsupported. "00C0" below 0x200 is always "CL" without reading the register.
        /// </summary>
        internal string CCGetVariant(string camType)
        {
            string variant;
            if (camType == "00F0" && Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) < 0x72)
            {
                ErrorMsg(0);
                variant = "?";
            }
            else if (camType == "00C0" && Int32.Parse(CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) < 0x200)
            {
                variant = "CL";
            }
            else if (CONST.VARIANT_CAMERAS.Contains(camType))
            {
                string val = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
                if (val == "?")
                {
                    CommandError();
                    // This early return skips the VARIANT update, so the parent keeps its previous
                    // value.
                    return "?";
                }
                // Codes 2..9 map to names, and 0, 1 and 10..15 give "unknown": a reply of "0204"
                // gives 4, "GIGE".
                switch (Convert.ToUInt16(val, 16) & 0x0F)
                {
                    case 2:
                        variant = "CL";
                        break;
                    case 3:
                        variant = "USB3";
                        break;
                    case 4:
                        variant = "GIGE";
                        break;
                    case 5:
                        variant = "WIFI";
                        break;
                    case 6:
                        variant = "FIBER";
                        break;
                    case 7:
                        variant = "CLBASE";
                        break;
                    case 8:
                        variant = "NBT5G";
                        break;
                    case 9:
                        variant = "NBT10G";
                        break;
                    default:
                        variant = "unknown";
                        break;
                }
            }
            else
            {
                ErrorMsg(0);
                variant = "?";
            }
            elveTix.VARIANT = variant;
            return variant;
        }

        /// <summary>
        /// "?" lists the settable names before the production-mode check. The write keeps the upper
        /// 12 bits of 04/39, including the TEC bit 0x0200, and replaces only the low four bits with
        /// codes 2..8.
        /// </summary>
        internal string CCSetVariant(string variant, string CamType)
        {
            if (variant == "?")
                return "cl, usb3, gige, wifi, fiber, clbase, nbt5g";
            else
            {
                if (!elveTix.productionMode)
                {
                    ErrorMsg(9);
                    return "?";
                }
                variant = variant.ToLower();
                string resp;
                ushort reg, val;
                switch (variant)
                {
                    case "cl":
                        val = 2;
                        break;
                    case "usb3":
                        val = 3;
                        break;
                    case "gige":
                        val = 4;
                        break;
                    case "wifi":
                        val = 5;
                        break;
                    case "fiber":
                        val = 6;
                        break;
                    case "clbase":
                        val = 7;
                        break;
                    case "nbt5g":
                        val = 8;
                        break;
                    default:
                        ErrorMsg(1);
                        return "?";
                }

                // Only these six types can be written. The name was already checked above, so a
                // bad name reports ErrorMsg(1) even for an unsupported type.
                if (CamType == "0052" || CamType == "0064" || CamType == "0024" || CamType == "0065" || CamType == "00F0" || CamType == "0048")
                {
                    resp = elveTix.UniversalSend("r", "04", "39", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    // Example: a current value of "0203" with "gige" gives 0x0200 | 4 = "0204".
                    reg = (ushort)(Convert.ToUInt16(resp, 16) & 0xFFF0);
                    val |= reg;
                    string sval = val.ToString("X4");
                    resp = elveTix.UniversalSend("w", "04", "39", sval, elveTix.timeoutDefault);
                }
                else
                {
                    ErrorMsg(0);
                    return "?";
                }
                return resp;
            }
        }

        #endregion

        #region setPreGain

        /// <summary>
        /// Only −3, 0, 3 and 6 dB are valid, mapping to "0000".."0003" in register 00/44, and only
        /// "00F0" accepts them. The value is checked before the type, so a bad dB on another type
        /// reports ErrorMsg(1), not ErrorMsg(0).
        /// </summary>
        internal string CCSetPreGain(int dB, string camType)
        {
            string sendval;
            string resp = "";
            if (dB <= 0)
            {
                if (dB == -3)
                {
                    sendval = "0000";
                }
                else if (dB == 0)
                {
                    sendval = "0001";
                }
                else
                {
                    ErrorMsg(1);
                    return "?";
                }
            }
            else
            {
                switch (dB)
                {
                    case 3:
                        sendval = "0002";
                        break;
                    case 6:
                        sendval = "0003";
                        break;
                    default:
                        ErrorMsg(1);
                        return "?";
                }
            }

            if (camType == "00F0")
                resp = elveTix.UniversalSend("w", "00", "44", sendval, elveTix.timeoutDefault);
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Reverses CCSetPreGain. Any other reply, including "?", gives -1 with ErrorMsg(1).
        /// </summary>
        internal int CCGetPreGain(string camType)
        {
            string val = "0000";
            string resp = "";
            int gain = -1;
            if (camType == "00F0")
            {
                resp = elveTix.UniversalSend("r", "00", "44", val, elveTix.timeoutDefault);
                switch (resp)
                {
                    case "0000":
                        gain = -3;
                        break;
                    case "0001":
                        gain = 0;
                        break;
                    case "0002":
                        gain = 3;
                        break;
                    case "0003":
                        gain = 6;
                        break;
                    default:
                        ErrorMsg(1);
                        break;
                }
            }
            else
            {
                ErrorMsg(0);
            }
            return gain;
        }

        #endregion

        #region Sensor Gain

        /// <summary>
        /// Range 0..15, written to register 5C/08, on "00F0" only.
        /// </summary>
        internal string CCSetSensorGain(int gain, string camType)
        {
            string resp = "";
            if (camType == "00F0")
            {
                if (gain < 0 || gain > 15)
                {
                    ErrorMsg(1);
                    return "?";
                }
                string val = gain.ToString("X4");
                resp = elveTix.UniversalSend("w", "5C", "08", val, elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns the raw 5C/08 value, or -1 on a failed read or another type.
        /// </summary>
        internal int CCGetSensorGain(string camType)
        {
            string resp;
            int sensorgain = -1;
            if (camType == "00F0")
            {
                resp = elveTix.UniversalSend("r", "5C", "08", "0000", elveTix.timeoutDefault);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                sensorgain = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                ErrorMsg(0);
            }
            return sensorgain;
        }

        #endregion

        #region Black Level

        /// <summary>
        /// "00F0" writes the full 16-bit level to 00/80, and "0048" writes it to 00/11. The newer
        /// group clamps the level to 255 and first sets clamp register 00/08; only the 00/09 reply
        /// is returned.
        /// </summary>
        internal string CCSetBlackLevel(ushort level, string camType)
        {
            string resp = "";
            string sval = level.ToString("X4");
            switch (camType)
            {
                case "00F0":
                    resp = elveTix.UniversalSend("w", "00", "80", sval, elveTix.timeoutDefault);
                    break;
                case "00FA":
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "00C0":
                    // A level of 300 becomes 255 ("00FF").
                    if (level > 255)
                        level = 255;
                    sval = level.ToString("X4");
                    resp = elveTix.UniversalSend("w", "00", "08", "0001", elveTix.timeoutDefault);  // manual black clamp
                    resp = elveTix.UniversalSend("w", "00", "09", sval, elveTix.timeoutDefault);
                    break;
                case "0048":
                    resp = elveTix.UniversalSend("w", "00", "11", sval, elveTix.timeoutDefault);
                    break;
                default:
                    ErrorMsg(0);
                    resp = "?";
                    break;
            }
            return resp;
        }

        /// <summary>
        /// Reads 00/08 and returns true for "0001", the value CCSetBlackLevel writes before setting
        /// a level on these types.
        /// </summary>
        internal bool CCGetBlackClampStatus(string camType)
        {
            bool clamp = false;
            if (camType == "00FA" || camType == "0052" || camType == "00C0" || camType == "0064" || camType == "0024" || camType == "0065")
            {
                string val = elveTix.UniversalSend("r", "00", "08", "0000", elveTix.timeoutDefault);
                if (val == "?")
                {
                    CommandError();
                    return false;
                }
                clamp = (val == "0001");
            }
            else
                ErrorMsg(0);

            return clamp;
        }

        /// <summary>
        /// Writes 00/08 directly. Turning it off after a CCSetBlackLevel call changes that method's
        /// manual setting.
        /// </summary>
        internal string CCEnableBlackClamp(bool enable, string camType)
        {
            string resp = "";
            string val = (enable) ? "0001" : "0000";
            if (camType == "00FA" || camType == "0052" || camType == "00C0" || camType == "0064" || camType == "0024" || camType == "0065")
            {
                resp = elveTix.UniversalSend("w", "00", "08", val, elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns 0xFFFF as the failure value. The error flag is set only for unsupported types; a
        /// "?" reply also returns 0xFFFF but leaves error false, so callers need both the value and
        /// the flag.
        /// </summary>
        internal ushort CCGetBlackLevel(string camType, ref bool error)
        {
            ushort level = 0xffff;
            string val;
            error = false;
            switch (camType)
            {
                case "00F0":
                    val = elveTix.UniversalSend("r", "00", "80", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return level;
                    }
                    level = Convert.ToUInt16(val, 16);
                    break;
                case "0048":
                    val = elveTix.UniversalSend("r", "00", "11", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return level;
                    }
                    level = Convert.ToUInt16(val, 16);
                    break;
                case "00FA":
                case "0052":
                case "0064":
                case "0024":
                case "0065":
                    val = elveTix.UniversalSend("r", "00", "09", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return level;
                    }
                    level = Convert.ToUInt16(val, 16);
                    break;
                default:
                    ErrorMsg(0);
                    error = true;
                    break;
            }
            return level;
        }

        #endregion

        #region Built in sequencer

        /// <summary>
        /// Works on "00F0" only. Writes "0001" or "0000" to sequencer register 02/43. When
        /// disabling, it first reads 02/44, the register CCGetReadoutMode uses to tell tp from tpw.
        /// </summary>
        internal string CCEnableSequencer(bool enable, string camType)
        {
            string resp = "";
            string val = "0000";
            if (enable) val = "0001";
            if (camType == "00F0")
            {
                if (!enable)
                {
                    resp = elveTix.UniversalSend("r", "02", "44", "0000", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    if (resp == "0001") //tpw
                    {
                        // The switch to free run through 04/03 happens before 02/43 is written. If
                        // that switch fails, the method returns "?" and the sequencer stays on.
                        ErrorMsg(7); //Need to disable tpw before disabling sequencer
                        resp = elveTix.UniversalSend("w", "04", "03", "0000", elveTix.timeoutDefault); //Set to free run
                        if (resp == "?")
                        {
                            CommandError();
                            return "?";
                        }
                    }
                }
                // Enabling skips the readout check and goes straight to this write.
                resp = elveTix.UniversalSend("w", "02", "43", val, elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        #endregion

        #region OSD

        /// <summary>
        /// Maps a case-insensitive overlay name to a code for the type and writes it to 04/15 with
        /// twice the default timeout. "?" returns the names valid for the type. One name can have
        /// different codes: "serdes" is "000A" on "00FA" and "000C" on the newer group.
        /// </summary>
        internal string CCSetOSD(string OSDtype, string camType)
        {
            OSDtype = OSDtype.ToLower();
            switch (camType)
            {
                case "00F0":
                    switch (OSDtype)
                    {
                        case "?":
                            return "off, detectors, raster, revision, framecounter, offset";
                        case "off":
                            OSDtype = "0000";
                            break;
                        case "detectors":
                            OSDtype = "0001";
                            break;
                        case "raster":
                            OSDtype = "0005";
                            break;
                        case "revision":
                            OSDtype = "0006";
                            break;
                        case "framecounter":
                            OSDtype = "0007";
                            break;
                        case "offset":
                            OSDtype = "000E";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;
                case "00C0":
                    switch (OSDtype)
                    {
                        case "?":
                            return "off, detectors, revision, idelay";
                        case "off":
                            OSDtype = "0000";
                            break;
                        case "detectors":
                            OSDtype = "0001";
                            break;
                        case "revision":
                            OSDtype = "0006";
                            break;
                        case "idelay":
                            OSDtype = "0008";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;
                case "00FA":
                    switch (OSDtype)
                    {
                        case "?":
                            return "off, detectors, raster, revision, serdes";
                        case "off":
                            OSDtype = "0000";
                            break;
                        case "detectors":
                            OSDtype = "0001";
                            break;
                        case "raster":
                            OSDtype = "0005";
                            break;
                        case "revision":
                            OSDtype = "0006";
                            break;
                        case "serdes":
                            OSDtype = "000A";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                case "0048":
                    switch (OSDtype)
                    {
                        case "?":
                            return "off, detectors, raster, revision, framecounter, serdes";
                        case "off":
                            OSDtype = "0000";
                            break;
                        case "detectors":
                            OSDtype = "0001";
                            break;
                        case "raster":
                            OSDtype = "0005";
                            break;
                        case "revision":
                            OSDtype = "0006";
                            break;
                        case "framecounter":
                            OSDtype = "0007";
                            break;
                        case "serdes":
                            OSDtype = "000C";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            return elveTix.UniversalSend("w", "04", "15", OSDtype, elveTix.timeoutDefault * 2);
        }

        /// <summary>
        /// Decodes the overlay for "00F0" from register 05/00 index 0002 and for the newer group
        /// from 04/15. Types outside those cases get ErrorMsg(0) and "?".
        /// </summary>
        internal string CCGetOSD(string camType)
        {
            string resp = "";
            string val;
            ushort data;
            bool show = false;
            switch (camType)
            {
                case "00F0":
                    val = elveTix.UniversalSend("r", "05", "00", "0002", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    data = Convert.ToUInt16(val, 16);
                    // Bit 8 says whether the overlay is shown, and bits 12..15 hold its kind, in
                    // codes different from those CCSetOSD writes. "3100" is a shown revision
                    // overlay, while "3000" returns "off".
                    show = (data & 0x0100) != 0;
                    data = (ushort)(data >> 12);

                    switch (data)
                    {
                        case 0x01:
                            resp = "detectors";
                            break;
                        case 0x02:
                            resp = "raster";
                            break;
                        case 0x03:
                            resp = "revision";
                            break;
                        case 0x04:
                            resp = "framecounter";
                            break;
                        case 0x09:
                            resp = "offset";
                            break;
                        default:
                            ErrorMsg(8);
                            resp = "?";
                            break;
                    }
                    // The kind is decoded, and an unknown kind reported through ErrorMsg(8),
                    // before the show bit replaces the result with "off".
                    if (!show)
                        resp = "off";
                    break;
                case "0052":
                case "0064":
                case "0065":
                case "0024":
                    val = elveTix.UniversalSend("r", "04", "15", "0000", elveTix.timeoutDefault);
                    if (val == "?")
                    {
                        CommandError();
                        return "?";
                    }
                    // Decodes the codes CCSetOSD writes plus 8 and 9, which it does not write, and
                    // returns "Serdes" capitalised. An unknown code returns "?" after ErrorMsg(1).
                    switch (val)
                    {
                        case "0000":
                            resp = "off";
                            break;
                        case "0001":
                            resp = "detectors";
                            break;
                        case "0005":
                            resp = "raster";
                            break;
                        case "0006":
                            resp = "revision";
                            break;
                        case "0007":
                            resp = "framecounter";
                            break;
                        case "0008":
                            resp = "CanonLens";
                            break;
                        case "0009":
                            resp = "AutoExposure";
                            break;
                        case "000C":
                            resp = "Serdes";
                            break;
                        default:
                            ErrorMsg(1);
                            return "?";
                    }
                    break;

                default: 
                    ErrorMsg(0);
                    return "?";
            }
            return resp;
        }

        #endregion

        #region Flat Field Corrector

        /// <summary>
        /// Works on "00F0" only. The same index 2F is sent with group FB to enable and group FC to
        /// disable, with value 0x0010 naming the bit. The state is read back from FE/2F bit 4.
        /// </summary>
        internal string CCSetFlatField(bool enable, string camType)
        {
            string resp;
            if (camType == "00F0")
            {
                if (enable)
                    resp = elveTix.UniversalSend("w", "FB", "2F", "0010", elveTix.timeoutDefault);
                else
                    resp = elveTix.UniversalSend("w", "FC", "2F", "0010", elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns true when bit 0x0010 of FE/2F is set. A "?" reply or another type gives false.
        /// </summary>
        internal bool CCGetFlatFieldStatus(string camType)
        {
            bool stat = false;
            if (camType == "00F0")
            {
                string resp = elveTix.UniversalSend("r", "FE", "2F", "0000", elveTix.timeoutDefault);
                if (resp == "?")
                {
                    CommandError();
                    return false;
                }
                stat = (Convert.ToUInt16(resp, 16) & 0x0010) != 0;
            }
            else
                ErrorMsg(0);

            return stat;
        }

        /// <summary>
        /// Same mechanism as CCSetFlatField, using bit 0x0002 instead of 0x0010.
        /// </summary>
        internal string CCSetOffsetCorrection(bool enable, string camType)
        {
            string resp;
            if (camType == "00F0")
            {
                if (enable)
                    resp = elveTix.UniversalSend("w", "FB", "2F", "0002", elveTix.timeoutDefault);
                else
                    resp = elveTix.UniversalSend("w", "FC", "2F", "0002", elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Returns true when bit 0x0002 of FE/2F is set.
        /// </summary>
        internal bool CCGetOffsetCorrectionStatus(string camType)
        {
            bool ocorr = false;
            if (camType == "00F0")
            {
                string resp = elveTix.UniversalSend("r", "FE", "2F", "0000", elveTix.timeoutDefault);
                if (resp == "?")
                {
                    CommandError();
                    return false;
                }
                ocorr = (Convert.ToUInt16(resp, 16) & 0x0002) != 0;
            }
            else
                ErrorMsg(0);

            return ocorr;
        }

        /// <summary>
        /// Requires "00F0" and production mode, then sends 73/07.
        /// </summary>
        internal string CCCalibrateBlackFF(string camType)
        {
            string resp = "";
            if (camType == "00F0")
            {
                if (!elveTix.productionMode)
                {
                    ErrorMsg(9);
                    resp = "?";
                }
                else
                    resp = elveTix.UniversalSend("w", "73", "07", "0000", elveTix.timeoutDefault);
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        /// <summary>
        /// Requires "00F0" and production mode. It first sets the flat-field bit as
        /// CCSetFlatField(true) does, then sends a read of 73/81 and ignores that reply. The value
        /// returned is the enable reply.
        /// </summary>
        internal string CCCalibrateBrightFF(string camType)
        {
            string resp = "";
            if (camType == "00F0")
            {
                if (!elveTix.productionMode)
                {
                    ErrorMsg(9);
                    resp = "?";
                }
                else
                {
                    resp = elveTix.UniversalSend("w", "FB", "2F", "0010", elveTix.timeoutDefault);
                    elveTix.UniversalSend("r", "73", "81", "0000", elveTix.timeoutDefault);
                }
            }
            else
            {
                ErrorMsg(0);
                resp = "?";
            }
            return resp;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Reads the clock register (07/00 or 00/90, index 0006) and divides the hex value by 100
        /// with integer division: "1F40" (8000) gives 80, and "1F72" (8050) also gives 80. Returns
        /// -1 on failure or for other types.
        /// </summary>
        internal int CCGetClockRate(string camType)
        {
            string resp;
            int clockrate = -1;
            switch (camType)
            {
                case "00FA":
                case "00F0":
                case "00F4":
                case "0052":
                case "00C0":
                case "0048":
                    resp = elveTix.UniversalSend("r", "07", "00", "0006", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    clockrate = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) / 100;
                    break;

                case "0064":
                case "0065":
                case "0024":
                    resp = elveTix.UniversalSend("r", "00", "90", "0006", elveTix.timeoutDefault);
                    if (resp == "?")
                    {
                        CommandError();
                        return -1;
                    }
                    clockrate = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber) / 100;
                    break;
                default:
                    ErrorMsg(0);
                    break;
            }
            return clockrate;
        }

        #endregion

        #region Lens

        /// <summary>
        /// Runs the lens start-up for "0064" and "0024": plain commands 32/00 and 32/01, then item
        /// 4 is selected through 32/30 and read from 32/03 into CLC_IRIS_STOPS_OFFSET. Any write
        /// not answered with "!" stops with "?". LensInitialized is cleared at the start and set
        /// only after every step succeeds.
        /// </summary>
        internal string CCInitializeCLC(string camType)
        {
            string resp;
            string val = "?";
            LensInitialized = false;
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("w", "32", "00", "0000", TimeoutLens);
                if (resp != "!")
                    return val;
                resp = elveTix.UniversalSend("w", "32", "01", "0000", TimeoutLens);
                if (resp != "!")
                    return val;
                // Writing an item number to 32/30 and then reading 32/03 is the query pattern that
                // CCLensPresent (item 1) and CCisAutoFocus (item 0x0D) use again. The write must
                // come first.
                resp = elveTix.UniversalSend("w", "32", "30", 0x0004.ToString("X4"), TimeoutLens);
                if (resp != "!")
                    return val;
                resp = elveTix.UniversalSend("r", "32", "03", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return resp;
                }
                CLC_IRIS_STOPS_OFFSET = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);

                // Only now does the flag become true. Every lens method tests it before deciding
                // whether to run this sequence again.
                LensInitialized = true;
                val = "!";
            }
            else
            {
                ErrorMsg(0);
                val = "?";
            }
            return val;
        }

        /// <summary>
        /// Initializes first when needed. For a type other than "0064" or "0024", the
        /// initialization itself reports ErrorMsg(0) and the method returns false at once.
        /// </summary>
        internal bool CCLensPresent(string camType)
        {
            bool lens = false;
            string resp = "";
            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return lens;
            }
            if (camType == "0064" || camType == "0024")
            {
                // Selects item 1 so the following 32/03 read answers whether a lens is there. The
                // select write's reply is not checked.
                elveTix.UniversalSend("w", "32", "30", 0x0001.ToString("X4"), TimeoutLens);
                resp = elveTix.UniversalSend("r", "32", "03", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return false;
                }
                lens = (resp == "0001");
            }
            else
            {
                ErrorMsg(0);
            }
            // No lens clears LensInitialized, so the next lens call runs CCInitializeCLC again. A
            // lens that is present keeps the flag.
            LensInitialized = (lens) ? LensInitialized : false;
            return lens;
        }

        /// <summary>
        /// Queries item 0x0D. A reply of "0000" counts as autofocus present, and any other reply,
        /// including "0001", as not present.
        /// </summary>
        internal bool CCisAutoFocus(string camType)
        {
            bool afpresent = false;
            string resp = "";
            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return afpresent;
            }
            if (camType == "0064" || camType == "0024")
            {
                elveTix.UniversalSend("w", "32", "30", 0x000D.ToString("X4"), TimeoutLens);
                resp = elveTix.UniversalSend("r", "32", "03", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return false;
                }
                afpresent = (resp == "0000");
            }
            else
            {
                ErrorMsg(0);
            }
            return afpresent;
        }

        /// <summary>
        /// The move commands share one shape: initialize if needed, send one write in the 32 group,
        /// and return 1 for a "!" reply or -1 otherwise or for unsupported types. This one sends
        /// 32/0C.
        /// </summary>
        internal int CCSetIrisClosed(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
                if (elveTix.UniversalSend("w", "32", "0C", "0000", TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Same shape as CCSetIrisClosed, sending 32/0B.
        /// </summary>
        internal int CCSetIrisOpen(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
                if (elveTix.UniversalSend("w", "32", "0B", "0000", TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Same shape, sending 32/05.
        /// </summary>
        internal int CCSetFocusZero(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
                if (elveTix.UniversalSend("w", "32", "05", "0000", TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Same shape, sending 32/04.
        /// </summary>
        internal int CCSetFocusInf(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
                if (elveTix.UniversalSend("w", "32", "04", "0000", TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Reads the raw aperture value 32/16 and converts it with ULC_canon_a2f, which returns ten
        /// times the f-number. Dividing by 10 leaves one decimal place. No offset is applied here.
        /// </summary>
        internal double CCGetIrisMinClosed(string camType)
        {
            string resp = "";
            double val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "16", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                int apt = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                // Example: a raw value of 40 makes ULC_canon_a2f return 40, and the result is 4.0.
                val = ULC_canon_a2f(apt) / 10;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Same conversion applied to 32/17.
        /// </summary>
        internal double CCGetIrisMaxOpen(string camType)
        {
            string resp = "";
            double val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "17", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                int apt = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                val = ULC_canon_a2f(apt) / 10;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Same conversion applied to the current position in 32/18.
        /// </summary>
        internal double CCGetCurrentIris(string camType)
        {
            string resp = "";
            double val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "18", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                int apt = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                val = ULC_canon_a2f(apt) / 10;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Reads 32/18 raw and subtracts CLC_IRIS_STOPS_OFFSET: raw 50 with offset 10 returns 40.
        /// </summary>
        internal int CCGetCurrentIrisStep(string camType)
        {
            string resp = "";
            int val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "18", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                val = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);

                val = val - CLC_IRIS_STOPS_OFFSET;
            }
            else
            {
                ErrorMsg(0);
            }

            return val;
        }

        /// <summary>
        /// Converts an f-number to a raw step, 8 × log2(iris²) + 8 truncated, subtracts
        /// CLC_IRIS_STOPS_OFFSET and writes the result to 32/0D. For iris 4.0 the formula gives 8 ×
        /// 4 + 8 = 40 before the offset, the inverse of what ULC_canon_a2f maps back to 40 (f 4.0).
        /// </summary>
        internal int CCSetIrisAbsolute(string camType, double iris)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
            {
                int f = (int)(8 * ((Math.Log(iris * iris)) / (Math.Log(2)))) + 8;
                f = f - CLC_IRIS_STOPS_OFFSET;

                if (elveTix.UniversalSend("w", "32", "0D", f.ToString("X4"), TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            }
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Writes a raw step without conversion or offset. It is limited to 0..65535 so it fits
        /// four hex digits.
        /// </summary>
        internal int CCSetIrisStepAbsolute(string camType, int stop)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (stop < 0 || stop > 65535)
            {
                ErrorMsg(1);
                return val;
            }

            if (camType == "0064" || camType == "0024")
                if (elveTix.UniversalSend("w", "32", "0D", stop.ToString("X4"), TimeoutLens) == "!")
                    val = 1;
                else
                    val = -1;
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Moves by a signed number of steps, at most 2000 either way, written to 32/18 as a 16-bit
        /// two's-complement value.
        /// </summary>
        internal int CCSetIrisIncremental(string camType, int stops)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (Math.Abs(stops) > 2000)
            {
                ErrorMsg(1);
                return val;
            }

            ushort cnt;
            // Negative counts wrap into ushort range: −5 becomes 65531 ("FFFB"), while 5 stays
            // "0005".
            if (stops >= 0)
                cnt = Convert.ToUInt16(stops);
            else
                cnt = Convert.ToUInt16(65536 + stops);

            if (camType == "0064" || camType == "0024")
            {
                if (elveTix.UniversalSend("w", "32", "18", cnt.ToString("X4"), TimeoutLens) == "!")
                    val = 1;
            }
            else
                ErrorMsg(0);
            return val;
        }

        /// <summary>
        /// Returns the raw span between the maximum (32/17) and minimum (32/16) aperture values:
        /// 0x50 and 0x18 give 80 − 24 = 56.
        /// </summary>
        internal int CCGetIrisSteps(string camType)
        {
            string resp;
            int val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return val;
            }

            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "17", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                int maxstops = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                resp = elveTix.UniversalSend("r", "32", "16", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                int minstops = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                val = maxstops - minstops;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Builds a multi-line report from several reads; each helper initializes and reports
        /// errors on its own. The three zoom lines parse their replies directly, so a "?" reply
        /// there throws FormatException instead of returning "?".
        /// </summary>
        internal string CCGetLensStatus(string camType)
        {
            string resp = "?";
            string stat = "";

            if (!LensInitialized)
            {
                stat = CCInitializeCLC(camType);
                if (stat != "!")
                    return resp;
            }

            if (camType == "0064" || camType == "0024")
            {
                stat = "Lens Name (Lookup)  : " + ReadLensName() + Environment.NewLine;
                stat = stat + "Aperture Min        : F" + CCGetIrisMinClosed(camType).ToString("N1") + Environment.NewLine;
                stat = stat + "Aperture Max        : F" + CCGetIrisMaxOpen(camType).ToString("N1") + Environment.NewLine;
                stat = stat + "Aperture Curr       : F" + CCGetCurrentIris(camType).ToString("N1") + Environment.NewLine;
                stat = stat + "Focus Steps         : " + CCGetFocusFar(camType).ToString() + Environment.NewLine;
                stat = stat + "Focus Position      : " + CCGetCurrentFocus(camType).ToString() + Environment.NewLine;
                stat = stat + "Zoom Min            : " + Int32.Parse(elveTix.UniversalSend("r", "32", "12", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber).ToString() + Environment.NewLine;
                stat = stat + "Zoom Max            : " + Int32.Parse(elveTix.UniversalSend("r", "32", "13", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber).ToString() + Environment.NewLine;
                stat = stat + "Zoom Position       : " + Int32.Parse(elveTix.UniversalSend("r", "32", "14", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber).ToString() + Environment.NewLine;
                resp = stat;
            }
            else
            {
                ErrorMsg(0);
            }
            return resp;
        }

        /// <summary>
        /// Raw 32/1A value, which CCGetLensStatus shows as the number of focus steps.
        /// </summary>
        internal int CCGetFocusFar(string camType)
        {
            string resp = "";
            int val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "1A", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                val = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Raw 32/19 value.
        /// </summary>
        internal int CCGetFocusNear(string camType)
        {
            string resp = "";
            int val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "19", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                val = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Raw 32/1B value, which CCGetLensStatus shows as the focus position.
        /// </summary>
        internal int CCGetCurrentFocus(string camType)
        {
            string resp = "";
            int val = -1;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return -1;
            }
            if (camType == "0064" || camType == "0024")
            {
                resp = elveTix.UniversalSend("r", "32", "1B", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                val = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Checks the range 0..65535 before initializing, so out-of-range input returns -1 without
        /// touching the lens or calling ErrorMsg.
        /// </summary>
        internal int CCSetFocusAbsolute(string camType, int focus)
        {
            int val;

            if (focus < 0 || focus > 65535)
                return -1;
            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return -1;

            if (camType == "0064" || camType == "0024")
            {
                if (elveTix.UniversalSend("w", "32", "06", focus.ToString("X4"), TimeoutLens) == "!")
                    val = 1;
                else
                    return -1;
            }
            else
            {
                ErrorMsg(0);
                return -1;
            }
            return val;
        }

        /// <summary>
        /// Selects items 2 and 3 through 32/30 before reading 32/1D and 32/1E, then combines them
        /// as major + minor / 100. Major 1 with minor 5 gives 1.05, and minor 12 gives 1.12.
        /// </summary>
        internal decimal CCGetVersionDecimal(string camType)
        {
            decimal val = -1;
            string resp;
            int MajorVer, MinorVer;

            if (!LensInitialized)
            {
                resp = CCInitializeCLC(camType);
                if (resp != "!")
                    return val;
            }

            if (camType == "0064" || camType == "0024")
            {
                elveTix.UniversalSend("w", "32", "30", 0x0002.ToString("X4"), TimeoutLens);
                resp = elveTix.UniversalSend("r", "32", "1D", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                MajorVer = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);

                elveTix.UniversalSend("w", "32", "30", 0x0003.ToString("X4"), TimeoutLens);
                resp = elveTix.UniversalSend("r", "32", "1E", "0000", TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return -1;
                }
                MinorVer = Int32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                // A minor value of 100 or more spills into the whole part: major 1 with minor 150
                // gives 2.50.
                val = MajorVer + (MinorVer / 100m);
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Same two reads as CCGetVersionDecimal, returned as text such as "Version 1 Rev 5".
        /// </summary>
        internal string CCGetVersionString(string camType)
        {
            string resp = "?";
            string resp1;
            int MajorVer, MinorVer;

            if (!LensInitialized)
            {
                resp1 = CCInitializeCLC(camType);
                if (resp1 != "!")
                    return resp;
            }

            if (camType == "0064" || camType == "0024")
            {
                elveTix.UniversalSend("w", "32", "30", 0x0002.ToString("X4"), TimeoutLens);
                resp1 = elveTix.UniversalSend("r", "32", "1D", "0000", TimeoutLens);
                if (resp1 == "?")
                {
                    CommandError();
                    return "?";
                }
                MajorVer = Int32.Parse(resp1, System.Globalization.NumberStyles.HexNumber);
                elveTix.UniversalSend("w", "32", "30", 0x0003.ToString("X4"), TimeoutLens);
                resp1 = elveTix.UniversalSend("r", "32", "1E", "0000", TimeoutLens);
                if (resp1 == "?")
                {
                    CommandError();
                    return "?";
                }
                MinorVer = Int32.Parse(resp1, System.Globalization.NumberStyles.HexNumber);
                resp = "Version " + MajorVer.ToString() + " Rev " + MinorVer.ToString();
            }
            else
            {
                ErrorMsg(0);
            }
            return resp;
        }

        /// <summary>
        /// Returns the name from ReadLensName after initialization, or "?" when initialization
        /// fails or the type is unsupported.
        /// </summary>
        internal string CCGetLensName(string camType)
        {
            string resp = "?";
            string stat = "";

            if (!LensInitialized)
            {
                stat = CCInitializeCLC(camType);
                if (stat != "!")
                    return resp;
            }

            if (camType == "0064" || camType == "0024")
            {
                resp = ReadLensName();
            }
            else
            {
                ErrorMsg(0);
            }
            return resp;
        }

        /// <summary>
        /// Converts a raw aperture step to ten times the f-number: sqrt(2^((apt − 8) / 8)) × 10.
        /// apt 40 gives 2^4 = 16, square root 4, times 10 = 40. apt 44 gives about 47.57, which the
        /// ushort cast truncates to 47, so callers report 4.7.
        /// </summary>
        private double ULC_canon_a2f(long apt)
        {
            double tmp;
            long fno;
            tmp = (apt - 8d) / 8d;
            fno = (ushort)(10 * Math.Sqrt(Math.Pow(2, tmp)));
            return fno;
        }

        /// <summary>
        /// Reads the lens name one character per call, passing the character index 0..15 as the
        /// value of 32/1C. Each reply's 16-bit value becomes one character.
        /// </summary>
        private string ReadLensName()
        {
            char ch;
            int i = 0;
            string resp;
            string resp2;
            string lensnam = "";
            do
            {
                resp = elveTix.UniversalSend("r", "32", "1C", i.ToString("X4"), TimeoutLens);
                if (resp == "?")
                {
                    CommandError();
                    return "?";
                }
                ch = (char)Convert.ToUInt16(resp, 16);
                // NUL ends the loop, and 0xFF characters are skipped while reading goes on. At
                // most 16 characters are requested.
                if (ch == '\0' || ch == (char)255)
                {
                    //do nothing
                }
                else
                {
                    resp2 = ch.ToString();
                    lensnam = lensnam + resp2;
                }
                ++i;
            }
            while ((ch != '\0') && i < 16);

            // An empty name, for example when the first character is NUL, becomes "Unknown".
            if (lensnam == "")
                lensnam = "Unknown";

            return lensnam;
        }

        /// <summary>
        /// Sends 32/01, then reads 32/14 as hex with the invariant culture. A non-"!" reply to the
        /// first command or an unparsable read returns -1. CCGetLensStatus shows the same 32/14
        /// value as the zoom position.
        /// </summary>
        internal int CCGetLensFocalLength(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
            {
                if (elveTix.UniversalSend("w", "32", "01", "0000", TimeoutLens) != "!")
                    return val;
                if (!(Int32.TryParse(elveTix.UniversalSend("r", "32", "14", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out val)))
                    return -1;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Hex read of 32/12, the value CCGetLensStatus labels zoom minimum. A failed parse returns
        /// -1.
        /// </summary>
        internal int CCGetLensMinFocalLength(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
            {
                if (!(Int32.TryParse(elveTix.UniversalSend("r", "32", "12", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out val)))
                    return -1;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        /// <summary>
        /// Hex read of 32/13, the value CCGetLensStatus labels zoom maximum. A failed parse returns
        /// -1.
        /// </summary>
        internal int CCGetLensMaxFocalLength(string camType)
        {
            int val = -1;

            if (!LensInitialized && CCInitializeCLC(camType) != "!")
                return val;
            if (camType == "0064" || camType == "0024")
            {
                if (!(Int32.TryParse(elveTix.UniversalSend("r", "32", "13", "0000", TimeoutLens), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out val)))
                    return -1;
            }
            else
            {
                ErrorMsg(0);
            }
            return val;
        }

        #endregion

        #region Internal SDK Commands

        /// <summary>
        /// Turns an error code into a message box unless dialogs are suppressed. In every case it
        /// then records the failure in the _Last* fields and raises the parent's SDK error event
        /// with cause "CMD". Codes outside 0..10 use the default message.
        /// </summary>
        private void ErrorMsg(int error)
        {
            string msg = "";
            if (!_SuppressDialogs)
            {
                switch (error)
                {
                    case 0:
                        msg = "Function not supported for camera type.";
                        break;
                    case 1:
                        msg = "Invalid argument.";
                        break;
                    case 2:
                        msg = "Bit depth changed using CL_OutputMode for this camera type.";
                        break;
                    case 3:
                        msg = "Camera is not a TEC variant. If this is in error please contact support.";
                        break;
                    case 4:
                        msg = "Sequencer must be enabled to use pulse width mode. Enabling Sequencer.";
                        break;
                    case 5:
                        msg = "Firmware update required. Micro revision F0_185 or higher required for shading.";
                        break;
                    case 6:
                        msg = "TEC temperature range is 5C to 50C";
                        break;
                    case 7:
                        msg = "Pulse width mode not available without sequencer. Switching camera to free run.";
                        break;
                    case 8:
                        msg = "Unknown OSD for this camera type.";
                        break;
                    case 9:
                        msg = "Function only available in production mode.";
                        break;
                    case 10:
                        msg = "Sequencer mode and TPW not availble in this firmware version.";
                        break;
                    default:
                        msg = "Unkown error";
                        break;
                }
                MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The state update and event run even when _SuppressDialogs is true, so callers with
            // dialogs turned off still learn of the error.
            _LastErrorCause = "CMD";
            _LastCommandSuccess = false;
            _LastCameraResp = "";
            _LastCommand = "";
            ErrorEventArgs errarg = new ErrorEventArgs();
            errarg.ErrorCause = _LastErrorCause;
            errarg.CameraResp = _LastCameraResp;
            errarg.Command = _LastCommand;

            elveTix.OnSDKError(errarg);
        }

        /// <summary>
        /// Only shows a dialog naming whatever _LastCommand holds. It changes no _Last* field and
        /// raises no event, so with dialogs suppressed a "?" reply leaves no record here.
        /// </summary>
        private void CommandError()
        {
            if (!_SuppressDialogs)
            {
                MessageBox.Show("Invalid camera response to:\n" + _LastCommand, "Camera Command Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        #endregion

        /// <summary>
        /// Maps a standard rate from 9600 to 921600 to codes 0..7, tells the camera to switch
        /// through 04/09, then switches the host port to match. The E-series types accept only up
        /// to 115200, and other rates or types return "?" before anything is sent.
        /// </summary>
        internal string CCBaudRate(int baud, string camType)
        {
            string resp = "";
            string baud_str = "";
            switch (baud)
            {
                case 9600:
                    baud_str = "0000";
                    break;
                case 19200:
                    baud_str = "0001";
                    break;
                case 38400:
                    baud_str = "0002";
                    break;
                case 57600:
                    baud_str = "0003";
                    break;
                case 115200:
                    baud_str = "0004";
                    break;
                case 230400:
                    baud_str = "0005";
                    break;
                case 460800:
                    baud_str = "0006";
                    break;
                case 921600:
                    baud_str = "0007";
                    break;
                default:
                    ErrorMsg(1);
                    return "?";
            }

            switch (camType)
            {
                case "00F0":
                case "00F4":
                case "0048":
                case "00C0":
                case "0064":
                case "0024":
                    // The write goes out with acknowledgement waiting off and a 1000 timeout. The
                    // host rate changes only after that write was sent at the old rate, a 100 ms
                    // pause passed, acknowledgement waiting was restored and the port was flushed.
                    elveTix.SetWaitForAck(false);
                    resp = elveTix.UniversalSend("w", "04", "09", baud_str, 1000);
                    if (resp == "?")
                    {
                        // A "?" reply shows CommandError, but the host still switches to the new
                        // rate.
                        CommandError();
                    }
                    Thread.Sleep(100);
                    elveTix.SetWaitForAck(true);
                    elveTix.FlushPort();
                    elveTix.ClSetBaud(baud);
                    break;
                case "00E8":
                case "00E9":
                case "00EA":
                case "00EF":
                    // Same sequence as above, limited to 115200 or less for these types. Faster
                    // rates get ErrorMsg(1).
                    if (baud <= 115200)
                    {
                        elveTix.SetWaitForAck(false);
                        resp = elveTix.UniversalSend("w", "04", "09", baud_str, 1000);
                        if (resp == "?")
                        {
                            CommandError();
                        }
                        Thread.Sleep(100);
                        elveTix.SetWaitForAck(true);
                        elveTix.FlushPort();
                        elveTix.ClSetBaud(baud);
                    }
                    else
                    {
                        ErrorMsg(1);
                        return "?";
                    }
                    break;
                default:
                    ErrorMsg(0);
                    return "?";
            }
            return resp;
        }
    }
}
