// Stand-in for the Camera Link camera: its serial command set, its registers, strings and
// EEPROM, and the lens behind it (target 32).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Bench
{
    /// <summary>
    /// Serves 13-character commands {r|w TT II DDDD CS}. It answers only while the line is set
    /// to the camera's baud rate.
    /// </summary>
    public class CameraLine
    {
        private static readonly int[] BAUDS = { 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };

        private Lens lens;
        private Pty pty;
        private Dictionary<string, string> registers;
        private Dictionary<string, string> written = new Dictionary<string, string>();
        private Dictionary<string, string> strings;
        private Dictionary<int, string> eeprom = new Dictionary<int, string>();
        private StringBuilder frame = new StringBuilder();
        private int geIndex;
        public int Baud;

        public CameraLine(Lens lens, Pty pty, Profile profile)
        {
            this.lens = lens;
            this.pty = pty;
            Baud = profile.Number("camera baud", 9600);
            registers = profile.Group("reg");
            strings = profile.Group("string");
            // "eeprom LLLL SSSS = text" stores the length at LLLL and the characters from SSSS
            foreach (KeyValuePair<string, string> s in profile.Group("eeprom"))
            {
                int lengthAddress = Convert.ToInt32(s.Key.Substring(0, 4), 16);
                int address = Convert.ToInt32(s.Key.Substring(4), 16);
                eeprom[lengthAddress] = s.Value.Length.ToString("X4");
                for (int i = 0; i < s.Value.Length; i++)
                    eeprom[address + i] = ((int)s.Value[i]).ToString("X4");
            }
        }

        /// <summary>
        /// iSDKCL.Checksum: the two data bytes and the checksum add up to 0 modulo 256.
        /// </summary>
        public static string Checksum(string data)
        {
            int sum = Convert.ToInt32(data.Substring(0, 2), 16) + Convert.ToInt32(data.Substring(2, 2), 16);
            return ((256 - sum) & 0xFF).ToString("x2");
        }

        public void Receive(byte[] data, int count)
        {
            if (pty.Baud != Baud)
                return;
            for (int i = 0; i < count; i++)
            {
                if (frame.Length == 0 && data[i] != '{')
                    continue;
                frame.Append((char)data[i]);
                if (frame.Length == 13)
                {
                    string command = frame.ToString();
                    frame.Clear();
                    string reply;
                    lock (lens.Sync)
                    {
                        reply = Command(command);
                    }
                    pty.Write(reply);
                    if (reply == "!" && command[1] == 'w' && command.Substring(2, 4).ToUpperInvariant() == "0409")
                        Baud = BAUDS[Math.Min(7, Convert.ToInt32(command.Substring(6, 4), 16))];
                }
            }
        }

        private static bool IsHex(string s)
        {
            return s.All(Uri.IsHexDigit);
        }

        private string Command(string command)
        {
            char rw = command[1];
            string body = command.Substring(2, 10);
            if (command[12] != '}' || (rw != 'r' && rw != 'w') || !IsHex(body)
                || string.Compare(Checksum(body.Substring(4, 4)), body.Substring(8, 2), true) != 0)
                return "?";
            string target = body.Substring(0, 2).ToUpperInvariant();
            string index = body.Substring(2, 2).ToUpperInvariant();
            string data = body.Substring(4, 4).ToUpperInvariant();
            int value = Convert.ToInt32(data, 16);

            if (rw == 'r' && target == "C0")
                return StringRead(command.Substring(0, 6), Convert.ToInt32(index, 16));
            if (target == "32")
                return rw == 'r' ? ReadReply(command, LensRead(index, value).ToString("X4")) : LensWrite(index, value);
            if (target == "03" && index == "0E")
            {
                if (rw == 'w')
                {
                    string pending;
                    eeprom[value] = written.TryGetValue("030C", out pending) ? pending : "0000";
                    return "!";
                }
                string stored;
                return ReadReply(command, eeprom.TryGetValue(value, out stored) ? stored : "0000");
            }
            if (target == "00" && index == "B2" && rw == 'r')
                return ReadReply(command, ((lens.Sharpness >> (value == 1 ? 16 : 0)) & 0xFFFF).ToString("X4"));
            if (rw == 'w')
            {
                written[target + index] = data;
                return "!";
            }
            string result;
            if (!registers.TryGetValue(target + index + data, out result)
                && !written.TryGetValue(target + index, out result)
                && !registers.TryGetValue(target + index, out result))
                result = "0000";
            return ReadReply(command, result);
        }

        // !{r TT II VVVV CS}
        private static string ReadReply(string command, string value)
        {
            return "!" + command.Substring(0, 6) + value + Checksum(value) + "}";
        }

        // !{rC00i, the count of hex digits, the string as hex pairs, a checksum and }
        private string StringRead(string head, int index)
        {
            string text;
            strings.TryGetValue(index.ToString(), out text);
            string hex = string.Concat((text ?? "").Select(c => ((int)c).ToString("X2")));
            int sum = (text ?? "").Sum(c => (int)c);
            return "!" + head + hex.Length.ToString("X2") + hex + ((256 - sum) & 0xFF).ToString("X2") + "}";
        }

        private int LensRead(string index, int value)
        {
            switch (index)
            {
                case "03": return lens.Ge(geIndex);
                case "12": return lens.ZoomMin;
                case "13": return lens.ZoomMax;
                case "14": return lens.Zoom;
                case "16": return lens.ApertureMin;
                case "17": return lens.ApertureMax;
                case "18": return lens.Aperture;
                case "19": return 0;
                case "1A": return lens.FocusFar;
                case "1B": return lens.Focus;
                case "1C": return value < lens.Name.Length ? lens.Name[value] : 0;
                case "1D": return lens.Major;
                case "1E": return lens.Minor;
                default: return 0;
            }
        }

        private string LensWrite(string index, int value)
        {
            switch (index)
            {
                case "00":
                case "01": break;
                case "04": lens.MoveFocus(lens.FocusFar); break;
                case "05": lens.MoveFocus(0); break;
                case "06": lens.MoveFocus(value); break;
                case "0B": lens.MoveAperture(lens.ApertureMin); break;
                case "0C": lens.MoveAperture(lens.ApertureMax); break;
                case "0D": lens.MoveAperture(lens.ApertureMin + value); break;
                case "18": lens.MoveAperture(lens.Aperture + (short)value); break;
                case "30": geIndex = value; break;
                default: return "?";
            }
            return "!";
        }
    }
}
