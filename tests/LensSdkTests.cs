/*
 * Drives iSDKLC directly, as other programs would, against the bench's lens controller. Each test
 * opens the port, queries or moves the lens, then closes it. The tests check how focus, iris and
 * firmware replies are parsed, how iris moves are clamped, and that presence events fire under the
 * heartbeat. They also check the results when the port is closed or the controller stays silent.
 */
using System.Threading;
using System.Threading.Tasks;
using elveTix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// iSDKLC as other programs use it, against the bench's lens controller.
    /// </summary>
    public class LensSdkTests
    {
        private static iSDKLC Open()
        {
            // Dialogs are suppressed, so failures show only as return values and no window blocks
            // the test.
            iSDKLC lens = new iSDKLC { SuppressDialogs = true };
            Assert.Equal(1, lens.PortOpen(Ui.LENS_PORT));
            return lens;
        }

        [Fact]
        public void FocalLengthsAndPresenceEvent()
        {
            using (var bench = Ui.StartBench())
            {
                iSDKLC lens = Open();
                // Minimum, maximum and current focal length of the bench lens in mm.
                Assert.Equal(new[] { 24, 70, 50 }, new[] { lens.LensMinFocalLength, lens.LensMaxFocalLength, lens.LensCurrentFocalLength });
                int events = 0;
                // Interlocked keeps the count right if the event is raised on another thread than
                // the test's.
                lens.LensPresenceChanged += (s, e) => Interlocked.Increment(ref events);
                lens.LensHeartbeat(true);
                bench.Command("detach");
                // 2.5 s gives the heartbeat time to see the change; each detach and each attach
                // must raise exactly one event.
                Thread.Sleep(2500);
                Assert.Equal(1, events);
                Assert.False(lens.LensConnected);
                bench.Command("attach");
                Thread.Sleep(2500);
                Assert.Equal(2, events);
                lens.PortClose();
                Assert.False(lens.PortConnected);
            }
        }

        [Fact]
        public void ClosedPortReturnsErrors()
        {
            iSDKLC lens = new iSDKLC { SuppressDialogs = true };
            // Without PortOpen, a write answers "?" and each numeric query or move returns -1.
            Assert.Equal("?", lens.PortWrite("id"));
            Assert.Equal(-1, lens.GetFocusFar());
            Assert.Equal(-1, lens.GetFocusNear());
            Assert.Equal(-1, lens.GetIrisMin());
            Assert.Equal(-1, lens.SetIrisOpen());
        }

        [Fact]
        public void SilentControllerDoesNotHoldUpTheOpen()
        {
            using (var bench = Ui.StartBench())
            {
                // The camera's line answers nothing at the controller's baud rate
                iSDKLC lens = new iSDKLC { SuppressDialogs = true };
                // The open runs on a task with a 10 s limit, so a hang fails the test instead of
                // stalling it.
                Task<int> open = Task.Run(() => lens.PortOpen(Ui.CAMERA_PORT));
                Assert.True(open.Wait(10000), "PortOpen did not return");
                Assert.Equal(1, open.Result);
                // No reply was parsed, so the firmware version keeps its zero value.
                Assert.Equal(0m, lens.FirmwareVersion);
                lens.PortClose();
            }
        }

        [Fact]
        public void RepliesParsedIntoPositionsAndVersion()
        {
            using (var bench = Ui.StartBench(Ui.Profile("focus offset = -50", "controller major = 4", "controller minor = 5")))
            {
                iSDKLC lens = Open();
                // Major 4 and minor 5 read as 4.05, with the minor number taken as hundredths.
                Assert.Equal(4.05m, lens.FirmwareVersion);
                // The focus range still reads 0 to 1000 with the profile's offset of -50 in place.
                Assert.Equal(new[] { 0, 1000, 400 }, new[] { lens.GetFocusNear(), lens.GetFocusFar(), lens.GetFocusCurrent() });
                Assert.Equal(new[] { 2.8, 21.6, 4.0 }, new[] { lens.GetIrisMin(), lens.GetIrisMax(), lens.GetIrisCurrent() });
                Assert.Equal(47, lens.GetIrisSteps());
                Assert.Equal("400,40", lens.GetLensStatus());
                lens.PortClose();
            }
        }

        [Fact]
        public void IrisMovesClampedToTheLens()
        {
            using (var bench = Ui.StartBench())
            {
                iSDKLC lens = Open();
                // f/1.0 is below the lens minimum, so the iris stops at 2.8.
                lens.SetIrisAbsolute(1.0);
                Assert.Equal(2.8, lens.GetIrisCurrent());
                lens.SetIrisAbsolute(5.6);
                Assert.Equal(5.6, lens.GetIrisCurrent());
                // Step targets are held to 0..47: 500 lands on 47 and -3 on 0.
                lens.SetIrisStepAbsolute(500);
                Assert.Equal(47, lens.GetIrisCurrentStep());
                lens.SetIrisStepAbsolute(-3);
                Assert.Equal(0, lens.GetIrisCurrentStep());
                // Incremental moves add to the current step: 0 + 10 = 10.
                lens.SetIrisIncremental(10);
                Assert.Equal(10, lens.GetIrisCurrentStep());
                lens.PortClose();
            }
        }

        [Fact]
        public void OnlyQuietModeIsAcceptedOnTheLowLevelPort()
        {
            using (var bench = Ui.StartBench())
            {
                iSDKLC lens = new iSDKLC { SuppressDialogs = true };
                // Replies on this port come back raw with their CR LF; "qm 0" is refused with "?"
                // while a bare "qm" is answered.
                Assert.Equal(1, lens.PortOpen(Ui.LENS_PORT, false, true));
                Assert.Equal("Version 3 Rev 12", lens.GetVersion());
                Assert.Equal("?", lens.PortWrite("qm 0"));
                Assert.Equal("1\r\n", lens.PortWrite("qm"));
                lens.PortClose();
            }
        }
    }
}
