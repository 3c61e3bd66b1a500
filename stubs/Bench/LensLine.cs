// Stand-in for the lens controller: its command line (lines end in \n, replies in \r\n) and its
// STK500 bootloader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Bench
{
    /// <summary>
    /// Serves the lens controller's commands on one line. In quiet mode (qm 1) only the commands
    /// the SDK waits on answer, one line each, and moves are silent.
    /// </summary>
    public class LensLine
    {
        // Commands the SDK waits on that this controller does not know: they answer "?"
        private static readonly string[] UNKNOWN_WITH_REPLY = { "da", "pf", "fp", "fs", "ed", "sn", "??", "st", "lv", "gl", "ll", "gs", "ep", "cm", "to" };

        private Lens lens;
        private Pty pty;
        // The SDK works only in quiet mode, which the controller keeps
        private bool quiet = true;
        private bool ownBootloader;
        private string flashFile;
        private StringBuilder line = new StringBuilder();
        public Dictionary<int, string> NameTable = new Dictionary<int, string>();

        // Bootloader state
        private bool inBootloader;
        private List<byte> stk = new List<byte>();
        private bool mangleSet;
        private byte mangle;
        private int wordAddress;
        private SortedDictionary<int, byte> flash = new SortedDictionary<int, byte>();

        public LensLine(Lens lens, Pty pty, Profile profile, string flashFile)
        {
            this.lens = lens;
            this.pty = pty;
            this.flashFile = flashFile;
            ownBootloader = profile.Text("bootloader", "ill") == "ill";
        }

        /// <summary>
        /// The image the bootloader has flashed, unwritten bytes 0xFF.
        /// </summary>
        public byte[] Flashed
        {
            get
            {
                byte[] image = Enumerable.Repeat((byte)0xFF, flash.Count == 0 ? 0 : flash.Keys.Last() + 1).ToArray();
                foreach (KeyValuePair<int, byte> b in flash)
                    image[b.Key] = b.Value;
                return image;
            }
        }

        public void Receive(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (inBootloader)
                {
                    stk.Add(data[i]);
                    Bootloader();
                }
                else if (data[i] == '\n')
                {
                    string command = line.ToString().Trim('\r', ' ');
                    line.Clear();
                    string reply;
                    lock (lens.Sync)
                    {
                        reply = Command(command);
                    }
                    if (reply != null)
                        pty.Write(reply + "\r\n");
                }
                else
                {
                    line.Append((char)data[i]);
                }
            }
        }

        /// <summary>
        /// Carries out one command line; returns the reply line, or null for none.
        /// </summary>
        private string Command(string command)
        {
            string cmd = command.Length >= 2 ? command.Substring(0, 2).ToLowerInvariant() : command;
            string arg = command.Length > 2 ? command.Substring(2).Trim() : "";
            int n;
            int.TryParse(arg.Split(' ')[0], out n);
            switch (cmd)
            {
                case "qm":
                    if (arg == "")
                        return quiet ? "1" : "0";
                    quiet = arg == "1";
                    return quiet ? null : "OK";
                case "ge":
                    return arg == "" ? "?" : lens.Ge(n).ToString();
                case "vr":
                    return "Version " + lens.Major + " Rev " + lens.Minor;
                case "id":
                    return (lens.Present ? lens.Id : 0).ToString();
                case "lf":
                    return lens.FocusOffset + "," + (lens.FocusFar + lens.FocusOffset) + "," + (lens.Focus + lens.FocusOffset);
                case "ad":
                    return Lens.FNumber10(lens.ApertureMin) + "," + Lens.FNumber10(lens.ApertureMax) + "," + Lens.FNumber10(lens.Aperture);
                case "lc":
                    return lens.ApertureMin + "," + lens.ApertureMax + "," + lens.IrisSteps;
                case "pa":
                    return lens.IrisStep.ToString();
                case "ls":
                    return lens.Focus + "," + Lens.FNumber10(lens.Aperture);
                case "ln":
                    return lens.Present ? lens.Name : "";
                case "fm":
                    return lens.ManualFocus ? "MF" : "AF";
                case "pz":
                    return lens.Zoom.ToString();
                case "?":
                    return "Commands: ge N, vr, id, lf, ad, lc, pa, ls, ln, fm, pz, qm, sl\r\n"
                         + "Moves: fa N, mz, mi, ms N, ma N, mn N, mo, mc, es, er, la\r\n"
                         + "Bootloader: bl 0";
                case "sl":
                    string[] parts = arg.Split(new[] { ' ' }, 2);
                    int shortId;
                    if (parts.Length < 2 || !int.TryParse(parts[0], out shortId))
                        return "?";
                    NameTable[shortId] = parts[1];
                    return "sl " + shortId + " OK";
                case "bl":
                    inBootloader = true;
                    stk.Clear();
                    mangleSet = false;
                    return null;
            }
            if (UNKNOWN_WITH_REPLY.Contains(cmd))
                return "?";
            if (!Move(cmd, n))
                return quiet ? null : "?";
            return quiet ? null : "OK";
        }

        private bool Move(string cmd, int n)
        {
            switch (cmd)
            {
                case "fa": lens.MoveFocus(n); break;
                case "mz": lens.MoveFocus(0); break;
                case "mi": lens.MoveFocus(lens.FocusFar); break;
                case "ms": lens.MoveAperture(Lens.ApertureOf(n)); break;
                case "ma": lens.MoveIrisStep(n); break;
                case "mn": lens.MoveIrisStep(lens.IrisStep + n); break;
                case "mo": lens.MoveAperture(lens.ApertureMin); break;
                case "mc": lens.MoveAperture(lens.ApertureMax); break;
                case "es": lens.SavedFocus = lens.Focus; break;
                case "er": lens.MoveFocus(lens.SavedFocus); break;
                case "la": break;
                default: return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the STK500 commands LCBootload sends, once each is complete.
        /// </summary>
        private void Bootloader()
        {
            byte[] ok = { 0x14, 0x10 };
            // A real STK500 bootloader checks that each command ends with the byte 0x20 before it
            // answers 0x14 0x10, and answers 0x15 when that byte is missing; this stub only waits
            // for the byte count and never checks that last byte.
            switch (stk[0])
            {
                case 0x30:
                    if (stk.Count < 2) return;
                    pty.Write(ok);
                    break;
                case 0x41:
                    if (stk.Count < 3) return;
                    byte version = ownBootloader ? (stk[1] == 0x81 ? (byte)0x69 : (byte)0x6C) : (byte)0x04;
                    pty.Write(new byte[] { 0x14, version, 0x10 });
                    break;
                case 0x49:
                    if (stk.Count < 3) return;
                    mangleSet = true;
                    mangle = stk[1];
                    pty.Write(ok);
                    break;
                case 0x55:
                    if (stk.Count < 4) return;
                    wordAddress = stk[1] | (stk[2] << 8);
                    pty.Write(ok);
                    break;
                case 0x64:
                    // In STK500 the byte at stk[3] is the memory type, F for flash or E for
                    // EEPROM; this stub ignores it and stores every page in the flash image.
                    if (stk.Count < 4) return;
                    int size = (stk[1] << 8) | stk[2];
                    if (stk.Count < 4 + size + 1) return;
                    for (int i = 0; i < size; i++)
                    {
                        byte b = stk[4 + i];
                        flash[wordAddress * 2 + i] = mangleSet ? (byte)(~(b + mangle) & 0xFF) : b;
                    }
                    pty.Write(ok);
                    break;
                case 0x51:
                    if (stk.Count < 2) return;
                    pty.Write(ok);
                    inBootloader = false;
                    if (flashFile != null)
                        File.WriteAllBytes(flashFile, Flashed);
                    break;
            }
            stk.Clear();
        }
    }
}
