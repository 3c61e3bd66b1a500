/*
 * Runs the iSDKCL camera SDK against a simulated Camera Link camera and lens started by
 * Ui.StartBench, with a fresh bench for each using block so that each block starts from its own
 * profile. Tests register answers for the windows the SDK may open with Ui.Answer before calling
 * the SDK inside Ui.Run, and some check values captured in those answers once Ui.Run has returned.
 * Profile lines such as "reg 07 00 0003 = 00F0" give the bench other camera types and register
 * values. Failures are read back through return values, LastErrorCause and the SDKError event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using elveTix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// iSDKCL against the bench's Camera Link camera through the Camera Link serial API stand-in.
    /// </summary>
    public class CameraTests
    {
        /// <summary>
        /// Port ID of the bench camera as the SDK names it: the port grid lists it in its third
        /// column, and AutoBaudConnect and PortIDConnect accept it.
        /// </summary>
        private const string CAMERA_ID = "ttyCL-test-cam";

        // A camera of type 00F0 with a TEC, for the calls only that type has
        private static readonly string[] HSV71 = { "reg 07 00 0003 = 00F0", "reg 07 00 0008 = 0190", "reg 04 39 = 0202", "reg 04 08 = 0023", "reg 5C 02 = 0015", "reg FE 2F = 0012" };

        /// <summary>
        /// Camera Link serial API calls from clallserial.dll, used directly so that a test can open
        /// a port itself and hand its reference to ConnectByRef.
        /// </summary>
        [DllImport("clallserial.dll")] private static extern int clSerialInit(int serialIndex, ref long serialRefPtr);
        [DllImport("clallserial.dll")] private static extern int clSetBaudRate(long serialRefPtr, int baud);

        /// <summary>
        /// Opens the default port at the given baud with dialogs suppressed, and fails the test
        /// unless PortConnect returns 0, so every test that uses it starts connected.
        /// </summary>
        private static iSDKCL Connect(int baud = 9600)
        {
            iSDKCL cam = new iSDKCL { SuppressDialogs = true };
            Assert.Equal(0, cam.PortConnect(baud));
            return cam;
        }

        /// <summary>
        /// AutoBaudConnect must settle on 9600 whether it is called with no argument, with port
        /// index 0, or with the camera's ID and true. The label recorded from each autobaud window
        /// shows that 115200 was also tried.
        /// </summary>
        [Fact]
        public void AutoBaudFindsTheCameraWithEachOverload()
        {
            using (var bench = Ui.StartBench())
            {
                List<string> shown = new List<string>();
                // Records the first label of every autobaud window shown, and returns false from
                // each of them.
                Ui.Answer("autobaud", f => { shown.Add(Ui.All<Label>(f).First().Text); return false; });
                Ui.Run(() =>
                {
                    iSDKCL cam = new iSDKCL { SuppressDialogs = true };
                    // 9600 is the rate the default bench camera answers at, as Connect also relies
                    // on.
                    Assert.Equal(9600, cam.AutoBaudConnect());
                    Assert.True(cam.Connected);
                    Assert.Equal("0064", cam.CameraType);
                    cam.ClosePort();
                    // Closing the port does not stop new instances from finding the camera again,
                    // whether they are given port index 0 or the ID.
                    Assert.False(cam.Connected);
                    Assert.Equal(9600, new iSDKCL { SuppressDialogs = true }.AutoBaudConnect(0));
                    Assert.Equal(9600, new iSDKCL { SuppressDialogs = true }.AutoBaudConnect(CAMERA_ID, true));
                });
                Assert.Contains("Trying baud 115200 ...", shown);
            }
        }

        /// <summary>
        /// Clicking Cancel in the autobaud window makes AutoBaudConnect return -1 with no
        /// connection. A camera at 4800, which the search does not find, also gives -1, leaves no
        /// autobaud window open and refuses a plain 9600 connect.
        /// </summary>
        [Fact]
        public void AutoBaudStopsOnCancel()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Answer("autobaud", f => Ui.Click(f, "Cancel"));
                Ui.Run(() =>
                {
                    iSDKCL cam = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(-1, cam.AutoBaudConnect());
                    Assert.False(cam.Connected);
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("camera baud = 4800")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(-1, cam.AutoBaudConnect());
                    // Application.OpenForms lists the forms that are still open, so this checks
                    // that no autobaud window is left after the failed search.
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is autobaud);
                    // PortConnect does not search, so at 9600 the 4800 camera gives no answer and
                    // the call fails.
                    Assert.Equal(-1, cam.PortConnect(9600));
                });
            }
        }

        /// <summary>
        /// Ports come from CLALLSERIAL_PORTS, which here is a colon-separated list of one absent
        /// port and the bench camera. A known ID or port number 1 connects directly, and an unknown
        /// ID with true fails even on an instance that is already connected. Without true, an
        /// unknown ID connects through the port chosen in the grid.
        /// </summary>
        [Fact]
        public void PortChosenByNumberIdOrGrid()
        {
            using (var bench = Ui.StartBench())
            {
                // An absent port whose name is longer than the SDK's first guess at its size
                Environment.SetEnvironmentVariable("CLALLSERIAL_PORTS", "/dev/ttyCL-absent-second-camera:" + Ui.CAMERA_PORT);
                // The grid must list both ports by name in its third column. Selecting row 1, the
                // camera, before OK is what lets the unknown ID connect and read type 0064.
                Ui.Answer("frmPortSelectGrid", f =>
                {
                    DataGridView grid = Ui.All<DataGridView>(f).First();
                    Assert.Equal(new[] { "ttyCL-absent-second-camera", CAMERA_ID }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    Ui.Click(f, "OK");
                });
                // A second answer for the same window clicks Cancel, which gives the -1 expected
                // from PortConnect at 57600.
                Ui.Answer("frmPortSelectGrid", f => Ui.Click(f, "Cancel"));
                Ui.Run(() =>
                {
                    iSDKCL byId = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(0, byId.PortIDConnect(9600, CAMERA_ID));
                    Assert.Equal(0, new iSDKCL { SuppressDialogs = true }.PortNumberConnect(9600, 1));
                    Assert.Equal(-1, new iSDKCL { SuppressDialogs = true }.PortIDConnect(9600, "unknown", true));
                    // byId is already connected, and an unknown ID with true still fails on it.
                    Assert.Equal(-1, byId.PortIDConnect(9600, "unknown", true));
                    iSDKCL chosen = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(0, chosen.PortIDConnect(9600, "unknown"));
                    Assert.Equal("0064", chosen.CameraType);

                    // Cancel leaves no port open and the process's own files untouched (its standard
                    // streams are set up, as in a console program)
                    Console.Out.Flush();
                    iSDKCL cancelled = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(-1, cancelled.PortConnect(57600));
                    Assert.False(cancelled.Connected);
                    // A temporary file written and read back after the cancel shows that files
                    // opened afterwards still work.
                    string file = Path.GetTempFileName();
                    File.WriteAllText(file, "still open");
                    Assert.Equal("still open", File.ReadAllText(file));
                });
            }
        }

        /// <summary>
        /// 12345 is not a rate the SDK accepts, so PortConnect fails and leaves the instance
        /// unconnected.
        /// </summary>
        [Fact]
        public void UnsupportedBaudRefused()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = new iSDKCL { SuppressDialogs = true };
                    Assert.Equal(-1, cam.PortConnect(12345));
                    Assert.False(cam.Connected);
                });
            }
        }

        /// <summary>
        /// The test opens serial index 0 itself and sets it to 9600, which is code 1 in the Camera
        /// Link serial API. It then hands the reference to ConnectByRef, which must use that port
        /// as it stands and read type 0064.
        /// </summary>
        [Fact]
        public void ConnectByRefUsesTheCallersPort()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    long reference = 0;
                    Assert.Equal(0, clSerialInit(0, ref reference));
                    Assert.Equal(0, clSetBaudRate(reference, 1));
                    iSDKCL cam = new iSDKCL { SuppressDialogs = true };
                    // The 64-bit reference is cast to int because ConnectByRef takes an int.
                    cam.ConnectByRef((int)reference);
                    Assert.True(cam.Connected);
                    Assert.Equal("0064", cam.CameraType);
                    cam.ClosePort();
                    Assert.False(cam.Connected);
                });
            }
        }

        /// <summary>
        /// A write to address 4 is sent zero-padded as 04, and the read returns the 1234 just
        /// written. Each exchange is logged both to the text box and to CmdLogFilePath, with the
        /// framed command followed by the reply.
        /// </summary>
        [Fact]
        public void UniversalSendWritesReadsAndLogs()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    string log = Path.GetTempFileName();
                    cam.LogTextbox = new TextBox { Multiline = true };
                    cam.CmdLogFilePath = log;
                    Assert.Equal("!", cam.UniversalSend("w", "4", "10", "1234", 2000));
                    Assert.Equal("1234", cam.UniversalSend("r", "04", "10", "0", 2000));
                    Assert.True(cam.LastCommandSuccess);
                    // With data 0000 the checksum is 00, so the framed read is r, 04, 10, 0000 and
                    // 00 inside braces.
                    Assert.Equal("{r04100000" + "00}", cam.LastCommand);
                    // The reply to a read is the acknowledgement "!" followed by the echoed
                    // command carrying the register's data and that data's checksum.
                    Assert.Equal("!{r04101234" + cam.Checksum("1234") + "}", cam.LastCameraResponse);
                    Assert.Contains("{w04101234ba}!", cam.LogTextbox.Text);
                    Assert.Contains("{r0410000000}1234", cam.LogTextbox.Text);
                    // GetTempFileName creates an empty file, so the file must hold exactly these
                    // two exchanges, each padded to fixed-width columns.
                    Assert.Equal(new[] { "{w04101234ba}     !   ", "{r0410000000}     1234" }, File.ReadAllLines(log));

                    // A log file that cannot be written does not keep the camera from other threads
                    cam.CmdLogFilePath = "/proc/sys/kernel/ostype";
                    // Any exception from the failed log write is swallowed, because only the send
                    // that follows is checked.
                    try
                    {
                        cam.UniversalSend("r", "04", "10", "0", 2000);
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    // An empty path is set before the second send, so that send does not meet the
                    // unwritable file again.
                    cam.CmdLogFilePath = "";
                    // The second send runs on a thread-pool thread. If it is still blocked after
                    // five seconds, Wait returns false and the assertion message reports it.
                    Task<string> other = Task.Run(() => cam.UniversalSend("r", "04", "10", "0", 2000));
                    Assert.True(other.Wait(5000), "the camera is still held");
                    Assert.Equal("1234", other.Result);
                });
            }
        }

        /// <summary>
        /// Checks four failures and the SDKError causes they raise: a write the camera refuses
        /// gives an empty cause, an unknown command letter gives CMD, a camera at another baud
        /// gives CAM, and a closed port gives COM.
        /// </summary>
        [Fact]
        public void UniversalSendErrorsRaiseSdkError()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    List<elveTix.ErrorEventArgs> errors = new List<elveTix.ErrorEventArgs>();
                    cam.SDKError += (s, e) => errors.Add(e);

                    // The camera answers this write with "?", which comes back as the response and
                    // raises an error with an empty cause, the first entry checked below.
                    Assert.Equal("?", cam.UniversalSend("w", "32", "7F", "0001", 2000));
                    Assert.Equal("?", cam.LastCameraResponse);

                    Assert.Equal("?", cam.UniversalSend("x", "04", "10", "0000", 2000));
                    Assert.Equal("CMD", cam.LastErrorCause);

                    // Moving the bench line to 19200 while the SDK still talks at 9600 leaves the
                    // read unanswered until its 500 ms timeout runs out.
                    bench.CameraLine.Baud = 19200;
                    Assert.Equal("?", cam.UniversalSend("r", "04", "10", "0000", 500));
                    Assert.Equal("CAM", cam.LastErrorCause);
                    Assert.False(cam.LastCommandSuccess);

                    cam.ClosePort();
                    Assert.Equal("?", cam.UniversalSend("r", "04", "10", "0000", 500));
                    Assert.Equal("COM", cam.LastErrorCause);

                    // errors[2] is the CAM failure, and its Command is the full framed read with
                    // checksum 00.
                    Assert.Equal(new[] { "", "CMD", "CAM", "COM" }, errors.Select(e => e.ErrorCause));
                    Assert.Equal("{r0410000000}", errors[2].Command);

                    // A reply longer than a register's is kept whole
                    Assert.Equal(0, cam.PortConnect(19200));
                    Assert.Equal("?", cam.UniversalSend("r", "C0", "06", "0000", 500));
                    Assert.Equal("!{rC00612" + string.Concat("CMV-Bench".Select(c => ((int)c).ToString("X2"))), cam.LastCameraResponse.Substring(0, 27));
                    Assert.Equal(30, cam.LastCameraResponse.Length);
                });
            }
        }

        /// <summary>
        /// No port is needed here. The expected checksums fit the two's complement of the sum of
        /// the hex byte pairs: 0x12 + 0x34 = 0x46 and 0x100 - 0x46 = 0xBA, FF + FF = 0x1FE gives
        /// 02, and 0001 gives FF.
        /// </summary>
        [Fact]
        public void ChecksumAndFieldPadding()
        {
            iSDKCL cam = new iSDKCL();
            Assert.Equal(new[] { "00", "ff", "02", "ba" }, new[] { cam.Checksum("0000"), cam.Checksum("0001"), cam.Checksum("FFFF"), cam.Checksum("1234") });
            // Data shorter than four digits is padded with zeros first, so 12 is summed as 0012.
            Assert.Equal(cam.Checksum("0012"), cam.Checksum("12"));
            // Make_4 and Make_2 left-pad with zeros or keep only the last four or two characters,
            // so 123456 becomes 3456 and abc becomes bc.
            Assert.Equal(new[] { "0005", "0123", "3456" }, new[] { cam.Make_4("5"), cam.Make_4("123"), cam.Make_4("123456") });
            Assert.Equal(new[] { "07", "bc", "ab" }, new[] { cam.Make_2("7"), cam.Make_2("abc"), cam.Make_2("ab") });
        }

        /// <summary>
        /// Identity fields are read on the default bench, then on two benches whose profiles change
        /// the registers and EEPROM that the SDK builds the camera name from.
        /// </summary>
        [Fact]
        public void IdentityReadFromTheCamera()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.Equal("0064", cam.GetCameraType());
                    Assert.Equal("CMV-Bench", cam.CameraName);
                    Assert.Equal(new[] { "00C0", "0012", "0064", "0500" }, new[] { cam.FPGAMajorRev, cam.FPGAMinorRev, cam.MicroMajorRev, cam.MicroMinorRev });
                    Assert.Equal("BT0042", cam.CameraSN);
                    Assert.Equal("910KF00066", cam.SensorSN);
                    Assert.Equal("CL", cam.Variant);
                    Assert.Equal("micro_v5.hex", cam.MicroFile);
                    Assert.Equal("fpga_v12.bit", cam.FPGAFile);
                    Assert.Equal(40, cam.CameraTemp);
                    Assert.Equal(100, cam.CameraClock);
                    Assert.Equal(103, cam.UniversalSensorType);
                    // A camera that stops answering gives no serial number
                    bench.CameraLine.Baud = 19200;
                    Assert.Equal("?", cam.CameraSN);
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("reg 07 00 0008 = 0100", "reg 07 00 0004 = 00EF", "reg 07 00 0007 = 00A0", "reg FB 02 = 0020", "reg 04 1B 000C = 0067")))
            {
                // From these five register values the SDK must build the name RMV2-16070 USB3.
                Ui.Run(() => Assert.Equal("RMV2-16070 USB3", Connect().CameraName));
            }
            using (var bench = Ui.StartBench(Ui.Profile("reg 07 00 0003 = 00FA", "eeprom 5080 5082 = Bench 00FA")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.Equal("Bench 00FA", cam.CameraName);
                    // The camera stops answering after the name's length is read
                    cam.LogTextbox = new TextBox { Multiline = true };
                    // Each logged exchange raises TextChanged, so the first one logged moves the
                    // bench to 19200 and leaves the later commands unanswered.
                    cam.LogTextbox.TextChanged += (s, e) => bench.CameraLine.Baud = 19200;
                    Assert.Equal("?", cam.CameraName);
                });
            }
        }

        /// <summary>
        /// Settings written through properties and setters must read back from the camera.
        /// SetBaud(19200) must move both the bench line and the SDK's own port, since the type is
        /// still read afterwards. A 00E9 camera also keeps ExposureMS.
        /// </summary>
        [Fact]
        public void SetupWrittenAndReadBack()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.OutputMode = "10base";
                    Assert.Equal("10base", cam.OutputMode);
                    cam.SetReadoutModeTriggerProgram();
                    Assert.Equal("tp", cam.GetReadoutMode());
                    cam.ExposureMS = 25;
                    cam.ExposureUS = 1500;
                    Assert.Equal(new[] { 25, 1500 }, new int[] { cam.ExposureMS, cam.ExposureUS });
                    Assert.Equal("!", cam.SoftwareTrigger(100));
                    cam.SetTriggerSourceExt();
                    Assert.Equal("ext", cam.GetTriggerSource());
                    cam.TriggerPolarityHigh = true;
                    cam.StrobePolarityHigh = true;
                    Assert.True(cam.TriggerPolarityHigh && cam.StrobePolarityHigh);
                    Assert.Equal("!", cam.SaveState());
#pragma warning disable 618
                    // RestoreFactoryState is marked obsolete, so warning 618 is switched off
                    // around this call.
                    Assert.Equal("!", cam.RestoreFactoryState());
#pragma warning restore 618
                    // Setting the baud must change the rate the bench camera listens at.
                    cam.SetBaud(19200);
                    Assert.Equal(19200, bench.CameraLine.Baud);
                    Assert.Equal("0064", cam.GetCameraType());
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("reg 07 00 0003 = 00E9")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.ExposureMS = 25;
                    Assert.Equal(25, cam.ExposureMS);
                });
            }
        }

        /// <summary>
        /// Calls the 0064 type lacks return "?" from setters and -1 from getters, and each raises a
        /// CMD error. A 00E9 camera gives -100 for CameraTemp with cause CMD.
        /// </summary>
        [Fact]
        public void UnsupportedCallsForTheTypeRefused()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    List<string> causes = new List<string>();
                    cam.SDKError += (s, e) => causes.Add(e.ErrorCause);
                    Assert.Equal("?", cam.SetBitDepth(12));
                    Assert.Equal(-1, cam.GetBitDepth());
                    Assert.Equal("?", cam.SetTaps(2));
                    Assert.Equal(-1, cam.GetPreGain());
                    Assert.Equal("?", cam.SetTECTargetTemp(20));
                    Assert.Equal("?", cam.SetOSD("sparkle"));
                    // Only CMD causes are counted, one for each of the six refused calls above.
                    Assert.Equal(6, causes.Count(c => c == "CMD"));
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("reg 07 00 0003 = 00E9")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    // -100 is the value given when the type cannot report its temperature, and
                    // LastErrorCause shows why.
                    Assert.Equal(-100, cam.CameraTemp);
                    Assert.Equal("CMD", cam.LastErrorCause);
                });
            }
        }

        /// <summary>
        /// Gain, offset and black level values are written and read back, then the pre-gain and
        /// sensor gain are read back on the 00F0 type, which the default type refuses.
        /// </summary>
        [Fact]
        public void GainsAndLevelsWrittenAndReadBack()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.AnalogGain = 12;
                    Assert.Equal(12, cam.AnalogGain);
                    cam.AnalogGainX = 2.5m;
                    Assert.Equal(2.5m, cam.AnalogGainX);
                    cam.DigitalGainEnabled = true;
                    cam.DigitalGain = 1.5f;
                    cam.DigitalOffset = 20;
                    Assert.True(cam.DigitalGainEnabled);
                    Assert.Equal(1.5f, cam.DigitalGain);
                    Assert.Equal(20, cam.DigitalOffset);
                    cam.BlackLevel = 100;
                    Assert.Equal(100, cam.BlackLevel);
                    // Black clamp reads as enabled on this bench before the test has set it.
                    Assert.True(cam.BlackClampEnabled);
                    cam.BlackClampEnabled = false;
                    Assert.False(cam.BlackClampEnabled);
                    cam.ClosePort();
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile(HSV71)))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    // PreGain and SensorGain are kept apart, each reading back its own value.
                    cam.PreGain = 6;
                    cam.SensorGain = 9;
                    Assert.Equal(new[] { 6, 9 }, new[] { cam.PreGain, cam.SensorGain });
                });
            }
        }

        /// <summary>
        /// Correction switches, hot-pixel settings and the shading window are exercised, then
        /// flat-field correction on the 00F0 type and hot-pixel settings on a 00FA camera.
        /// </summary>
        [Fact]
        public void CorrectionsAndShadingWindow()
        {
            using (var bench = Ui.StartBench())
            {
                string reply = null;
                // The handler enters 2 in the window's first number box, clicks Generate, keeps
                // the last label's text and closes the window.
                Ui.Answer("frmGenerateShading", f =>
                {
                    Ui.All<NumericUpDown>(f).First().Value = 2;
                    Ui.Click(f, "Generate");
                    reply = Ui.All<Label>(f).Last().Text;
                    Ui.Click(f, "Close");
                });
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.PixelCorrectionEnabled = true;
                    cam.RowCorrectionEnabled = true;
                    Assert.True(cam.PixelCorrectionEnabled && !cam.ColumnCorrectionEnabled && cam.RowCorrectionEnabled);
                    cam.HotPixelCorrectorEnabled = true;
                    cam.HotPixelTypeMono = true;
                    cam.HotPixelThreshold = 300;
                    Assert.True(cam.HotPixelCorrectorEnabled && cam.HotPixelTypeMono);
                    Assert.Equal(300, cam.HotPixelThreshold);
                    cam.ShadingTable = 9;
                    Assert.Equal(9, cam.ShadingTable);
                    Assert.False(cam.ShadingEnabled);
                    // After generation ShadingTable reads 2, the value entered in the window,
                    // instead of the 9 set before, and shading is on.
                    Assert.Equal("!", cam.GenerateShading());
                    Assert.Equal(2, cam.ShadingTable);
                    Assert.True(cam.ShadingEnabled);
                });
                Assert.Equal("Camera response: !", reply);
            }
            using (var bench = Ui.StartBench(Ui.Profile(HSV71)))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.True(cam.FlatFieldCorrectionEnabled && cam.OffsetCorrectionEnabled);
                    Assert.Equal("!", cam.DisableFlatFieldCorrection());
                    // Disabling flat-field correction is checked in the framed command, a write of
                    // 0010 to FC 2F with its checksum.
                    Assert.Equal("{wFC2F0010" + cam.Checksum("0010") + "}", cam.LastCommand);
                });
            }
            // A 00FA camera also takes the hot-pixel settings and reads them back.
            using (var bench = Ui.StartBench(Ui.Profile("reg 07 00 0003 = 00FA")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.HotPixelCorrectorEnabled = true;
                    cam.HotPixelTypeMono = true;
                    Assert.True(cam.HotPixelCorrectorEnabled && cam.HotPixelTypeMono);
                });
            }
        }

        /// <summary>
        /// On the 00F0 type the TEC target is kept when a new value is refused. A profile with only
        /// reg 04 39 = 0202 is enough for IsTEC and for the target and enable calls.
        /// </summary>
        [Fact]
        public void TecTargetTemperaturesAndEnable()
        {
            using (var bench = Ui.StartBench(Ui.Profile(HSV71)))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.True(cam.IsTEC);
                    cam.TECTargetTemp = 20;
                    Assert.Equal(20, cam.TECTargetTemp);
                    // 40 is refused with "?", and the 20 set before stays.
                    Assert.Equal("?", cam.SetTECTargetTemp(40));
                    Assert.Equal(20, cam.TECTargetTemp);
                    Assert.Equal(new[] { 35, 21 }, new[] { cam.TECPCBTemp, cam.TECSensorTemp });
                    cam.TECEnabled = true;
                    Assert.True(cam.TECEnabled);
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("reg 04 39 = 0202")))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.True(cam.IsTEC);
                    cam.TECTargetTemp = 20;
                    Assert.Equal(20, cam.TECTargetTemp);
                    cam.TECEnabled = true;
                    Assert.True(cam.TECEnabled);
                });
            }
        }

        /// <summary>
        /// Test pattern and OSD settings are read back on the default type, then EnableSequencer on
        /// the 00F0 type is checked through a raw register read.
        /// </summary>
        [Fact]
        public void TestPatternOsdAndSequencer()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    cam.TestPattern = "output";
                    Assert.Equal("output", cam.TestPattern);
                    cam.OSD = "raster";
                    Assert.Equal("raster", cam.OSD);
                    cam.DisableOSD();
                    Assert.Equal("off", cam.GetOSD());
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile(HSV71)))
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    // After EnableSequencer, register 02 43 reads 0001.
                    Assert.Equal("!", cam.EnableSequencer());
                    Assert.Equal("0001", cam.UniversalSend("r", "02", "43", "0000", 2000));
                });
            }
        }

        /// <summary>
        /// Without production mode, ProductionNotes is refused with CMD. A wrong password leaves
        /// EnableProductionMode false and the notes still refused, and reports "Wrong password.".
        /// </summary>
        [Fact]
        public void ProductionOnlyCallsAndWrongPasswordRefused()
        {
            using (var bench = Ui.StartBench())
            {
                bool enabled = true;
                // The first password window gets a wrong password and OK, and registers Cancel for
                // any password window after it.
                Ui.Answer("frmPassword", f =>
                {
                    Ui.All<TextBox>(f).First().Text = "not the password";
                    Ui.Click(f, "OK");
                    Ui.Answer("frmPassword", g => Ui.Click(g, "Cancel"));
                });
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    // Before production mode, ProductionNotes gives "?" with cause CMD.
                    Assert.Equal("?", cam.ProductionNotes);
                    Assert.Equal("CMD", cam.LastErrorCause);
                    enabled = cam.EnableProductionMode("not the password");
                    Assert.Equal("?", cam.ProductionNotes);
                });
                // enabled was set inside Ui.Run, and the wrong password is also reported through a
                // message that Ui.Messages collects.
                Assert.False(enabled);
                Assert.Contains("Wrong password.", Ui.Messages);
            }
        }

        /// <summary>
        /// The lens is driven through the camera after InitializeCLC, and each move is checked
        /// against the bench lens's own fields.
        /// </summary>
        [Fact]
        public void LensDrivenThroughTheCamera()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    iSDKCL cam = Connect();
                    Assert.Equal("!", cam.InitializeCLC());
                    Assert.True(cam.LensPresent());
                    Assert.Equal("EF24-70mm f/2.8L", cam.GetLensName());
                    Assert.Equal("Version 3 Rev 12", cam.GetVersion());
                    // The version line Version 3 Rev 12 becomes 3.12.
                    Assert.Equal(3.12m, cam.FirmwareVersion);
                    Assert.True(cam.AutoFocusMode);
                    // The values fit apertures 32, 79 and 40, with f = 2^((a - 8) / 16): 32 gives
                    // 2.83, truncated to 2.8; 79 gives about 21.67, so 21.6; 40 gives 4.0. The 47
                    // steps are 79 - 32.
                    Assert.Equal(new[] { 2.8, 21.6, 4.0 }, new[] { cam.GetIrisMin(), cam.GetIrisMax(), cam.GetIrisCurrent() });
                    Assert.Equal(47, cam.GetIrisSteps());
                    Assert.Equal(1, cam.SetIrisAbsolute(5.6));
                    Assert.InRange(cam.GetIrisCurrent(), 5.3, 5.6);
                    cam.SetIrisStepAbsolute(3);
                    cam.SetIrisIncremental(-1);
                    // The controller version is 3, under 10, so iris steps count from the aperture
                    // minimum. Step 3 less one is step 2, which is aperture 32 + 2 = 34.
                    Assert.Equal(2, cam.GetIrisCurrentStep());
                    Assert.Equal(34, bench.Lens.Aperture);
                    cam.SetFocusAbsolute(700);
                    Assert.Equal(700, bench.Lens.Focus);
                    cam.SetFocusInfinity();
                    // Infinity moves focus to the far limit of 1000, with near at 0.
                    Assert.Equal(new[] { 0, 1000, 1000 }, new[] { cam.GetFocusNear(), cam.GetFocusFar(), cam.GetFocusCurrent() });
                    // Focal lengths are in mm, from zoom min 24 and max 70 with a current zoom of
                    // 50.
                    Assert.Equal(new[] { 24, 70, 50 }, new[] { cam.LensMinFocalLength, cam.LensMaxFocalLength, cam.LensCurrentFocalLength });
                    Assert.Contains("Focus Position      : 1000", cam.GetLensStatus());
                    // After the bench's detach command, the camera must report no lens.
                    bench.Command("detach");
                    Assert.False(cam.LensConnected);
                });
            }
        }
    }
}
