/*
 * Drives frmLensControl through its own controls and handlers against the bench's lens controller.
 * Connect picks the bench's port and waits for the connection, and Settle makes a round trip so
 * moves already sent have reached the lens before bench.Lens is read. The tests cover settings
 * restored at start, connecting with and without focus calibration, and the retry after a failed
 * open. They also cover the focus, iris and iris-step panels, the heartbeat and manual lens check,
 * serial logging, name-table loading, and the controller and focus test windows. Tests that change
 * Settings.Default reset it afterwards so the next test starts from defaults.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CanonController;
using CanonController.Properties;
using elveTix;
using OxyPlot.WindowsForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window against the bench's lens controller.
    /// </summary>
    public class LensWindowTests
    {
        // Opens the window, picks the bench's port and connects as the given controller type
        private static frmLensControl Connect(string controllerType = "rbCLC")
        {
            frmLensControl form = new frmLensControl();
            form.Show();
            // The controller type is chosen by the radio button's name; "rbCLC" is the default
            // used by most tests.
            Ui.Get<RadioButton>(form, controllerType).Checked = true;
            ComboBox ports = Ui.Get<ComboBox>(form, "comboBox1");
            ports.SelectedItem = Ui.LENS_PORT;
            Ui.Get<Button>(form, "btnConnect").PerformClick();
            // The pause lets the connection finish before the test reads the form.
            Ui.Wait(300);
            return form;
        }

        // A round trip to the controller, so the moves sent before it have reached the lens
        private static void Settle(frmLensControl form)
        {
            // GetLensStatus waits for a reply, and the controller answers only after the commands
            // queued before it.
            Ui.Get<iSDKLC>(form, "myLens").GetLensStatus();
        }

        [Fact]
        public void StartListsPortsAndRestoresSettings()
        {
            // These values are saved first so that the form started through Main reads them back
            // into its controls.
            Settings.Default.LCtype = "rbEFLC";
            Settings.Default.StepIris = true;
            Settings.Default.CalibrateFocus = true;
            Settings.Default.LensHeartbeat = false;
            Settings.Default.Save();
            using (Ui.StartBench())
            {
                string[] items = null;
                bool efChecked = false, stepIris = false, calFocus = false, heartbeat = true;
                // The form is inspected once it appears, then closed so that Main returns.
                Ui.Answer("frmLensControl", f =>
                {
                    items = Ui.Get<ComboBox>(f, "comboBox1").Items.Cast<string>().ToArray();
                    efChecked = Ui.Get<RadioButton>(f, "rbEFLC").Checked;
                    stepIris = Ui.Get<CheckBox>(f, "cbStepperIris").Checked;
                    calFocus = Ui.Get<CheckBox>(f, "cbCalFocus").Checked;
                    heartbeat = Ui.Get<CheckBox>(f, "cbLensCheck").Checked;
                    f.Close();
                });
                // Main is non-public, so it is found and called through reflection.
                Ui.Run(() => typeof(frmLensControl).Assembly.GetType("CanonController.Program")
                    .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
                // Reset comes before the assertions so a failed one does not leave the saved
                // values for later tests.
                Settings.Default.Reset();
                // The port list must match what SerialPort reports, in the same order.
                Assert.Equal(SerialPort.GetPortNames(), items);
                Assert.Contains(Ui.LENS_PORT, items);
                Assert.True(efChecked && stepIris && calFocus && !heartbeat);
            }
        }

        [Fact]
        public void ConnectCalibratesFocusAndCloseDisconnects()
        {
            using (var bench = Ui.StartBench())
            {
                // With calibration on, connecting is expected to leave focus at the lens's saved
                // position of 650.
                bench.Lens.SavedFocus = 650;
                Ui.Run(() =>
                {
                    frmLensControl form = new frmLensControl();
                    form.Show();
                    Ui.Get<CheckBox>(form, "cbCalFocus").Checked = true;
                    Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = Ui.LENS_PORT;
                    Ui.Get<Button>(form, "btnConnect").PerformClick();
                    Ui.Wait(300);
                    Assert.Equal("Version 3 Rev 12", Ui.Get<Label>(form, "lblCLCversion").Text);
                    Assert.Equal("EF24-70mm f/2.8L", Ui.Get<TextBox>(form, "txtLensName").Text);
                    TrackBar focus = Ui.Get<TrackBar>(form, "trackFocus");
                    Assert.True(Ui.Get<GroupBox>(form, "gbFocus").Enabled && Ui.Get<GroupBox>(form, "gbIris").Enabled);
                    Assert.Equal(new[] { 0, 1000, 650 }, new[] { focus.Minimum, focus.Maximum, focus.Value });
                    TrackBar iris = Ui.Get<TrackBar>(form, "trackIris");
                    // The iris slider uses f-number × 1000: f/2.8 to f/21.6, currently f/4.0.
                    Assert.Equal(new[] { 2800, 21600, 4000 }, new[] { iris.Minimum, iris.Maximum, iris.Value });
                    iSDKLC lens = Ui.Get<iSDKLC>(form, "myLens");
                    form.Close();
                    // Closing the form also closes the lens port.
                    Assert.False(lens.PortConnected);
                });
                // The calibration choice made on the form is kept in settings after the form
                // closes.
                Assert.True(Settings.Default.CalibrateFocus);
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void FailedOpenAsksToRetry()
        {
            var bench = Ui.StartBench();
            string retryQuestion = null;
            // Two message boxes are expected. The first is acknowledged; the second is the retry
            // question, which starts a new bench before "Yes" so the retried open succeeds.
            Ui.Answer("MessageBoxForm", f => Ui.Click(f, "OK"));
            Ui.Answer("MessageBoxForm", f =>
            {
                retryQuestion = Ui.MessageText(f);
                bench = Ui.StartBench();
                Ui.Click(f, "Yes");
            });
            Ui.Run(() =>
            {
                frmLensControl form = new frmLensControl();
                form.Show();
                Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = Ui.LENS_PORT;
                // The bench is stopped before Connect is clicked, so the first open fails.
                bench.Dispose();
                Ui.Get<Button>(form, "btnConnect").PerformClick();
                Assert.Equal("Version 3 Rev 12", Ui.Get<Label>(form, "lblCLCversion").Text);
                form.Close();
            });
            // bench now refers to the bench started inside the retry answer.
            bench.Dispose();
            Assert.Equal("Initialize Port Failed", retryQuestion);
        }

        [Fact]
        public void FocusPanelMovesTheLens()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TrackBar focus = Ui.Get<TrackBar>(form, "trackFocus");
                    Ui.Wait(60);
                    // A scroll moves the lens to the slider value, and so does a mouse-up.
                    focus.Value = 600;
                    Ui.Call(form, "trackFocus_Scroll", focus, EventArgs.Empty);
                    Settle(form);
                    Assert.Equal(600, bench.Lens.Focus);
                    focus.Value = 650;
                    Ui.Call(form, "trackFocus_MouseUp", focus, null);
                    Settle(form);
                    Assert.Equal(650, bench.Lens.Focus);
                    Ui.Get<Button>(form, "btnFocusFar").PerformClick();
                    Ui.Get<Button>(form, "btnFocusFar").PerformClick();
                    Ui.Get<Button>(form, "btnFocusNear").PerformClick();
                    Settle(form);
                    // Far, far, near: each click moves one step, so 650 + 1 + 1 - 1 = 651.
                    Assert.Equal(651, bench.Lens.Focus);
                    Ui.Get<Button>(form, "btnSaveFocus").PerformClick();
                    Settle(form);
                    // The lens is moved behind the form's back; Refresh must read the new
                    // position, and Restore must return to the saved 651.
                    bench.Lens.MoveFocus(300);
                    Ui.Get<Button>(form, "btnFocusRefresh").PerformClick();
                    Assert.Equal(300, focus.Value);
                    Ui.Get<Button>(form, "btnRestoreFocus").PerformClick();
                    Settle(form);
                    Assert.Equal(651, bench.Lens.Focus);
                    Assert.Equal("651", Ui.Get<Label>(form, "lblFocusValue").Text);
                    form.Close();
                });
            }
        }

        [Fact]
        public void FocusRangeWidenedAndManualFocusDisablesPanel()
        {
            using (var bench = Ui.StartBench(Ui.Profile("focus start = 1050")))
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TrackBar focus = Ui.Get<TrackBar>(form, "trackFocus");
                    // A start position past the nominal 1000 widens the slider maximum to 1050,
                    // and the far label and tick spacing follow.
                    Assert.Equal(new[] { 1050, 1050, 52 }, new[] { focus.Maximum, focus.Value, focus.TickFrequency });
                    Assert.Equal("1050", Ui.Get<Label>(form, "lblFocusFar").Text);
                    // Manual focus on the lens switch disables the focus panel once the switch is
                    // checked; auto focus enables it again.
                    bench.Command("mf");
                    Ui.Get<Button>(form, "btnCheckFocusSwitch").PerformClick();
                    Assert.True(Ui.Get<Label>(form, "lblManFocus").Visible);
                    Assert.False(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    bench.Command("af");
                    Ui.Get<Button>(form, "btnCheckFocusSwitch").PerformClick();
                    Assert.False(Ui.Get<Label>(form, "lblManFocus").Visible);
                    Assert.True(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    form.Close();
                });
            }
            using (var bench = Ui.StartBench(Ui.Profile("focus start = -20")))
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TrackBar focus = Ui.Get<TrackBar>(form, "trackFocus");
                    // A negative start widens the minimum the same way.
                    Assert.Equal(new[] { -20, -20 }, new[] { focus.Minimum, focus.Value });
                    Assert.Equal("-20", Ui.Get<Label>(form, "lblFocusNear").Text);
                    form.Close();
                });
            }
        }

        [Fact]
        public void IrisPanelMovesTheLens()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TrackBar iris = Ui.Get<TrackBar>(form, "trackIris");
                    Ui.Wait(60);
                    iris.Value = 8000;
                    Ui.Call(form, "trackIris_Scroll", iris, EventArgs.Empty);
                    // Slider 8000 shows f/8 and moves the lens to aperture 56.
                    Assert.Equal("8", Ui.Get<Label>(form, "lblIrisValue").Text);
                    Settle(form);
                    Assert.Equal(56, bench.Lens.Aperture);
                    Ui.Get<Button>(form, "btnIrisClose").PerformClick();
                    Settle(form);
                    // Close and Open each move the aperture by one: 56 to 57 and back to 56.
                    Assert.Equal(57, bench.Lens.Aperture);
                    Ui.Get<Button>(form, "btnIrisOpen").PerformClick();
                    Settle(form);
                    Assert.Equal(56, bench.Lens.Aperture);
                    // After an outside move to aperture 40, Refresh sets the slider to 4000
                    // (f/4.0).
                    bench.Lens.MoveAperture(40);
                    Ui.Get<Button>(form, "btnIrisRefresh").PerformClick();
                    Assert.Equal(4000, iris.Value);
                    form.Close();
                });
            }
        }

        [Fact]
        public void IrisSliderScaleIncrementsAndEnds()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TrackBar iris = Ui.Get<TrackBar>(form, "trackIris");
                    Assert.Equal(400, iris.TickFrequency);
                    // The step count label matches the 47 steps reported by GetIrisSteps.
                    Assert.Equal("Iris Steps: 47", Ui.Get<Label>(form, "lbl_IrisInfo").Text);
                    Ui.Get<CheckBox>(form, "cb_Incremental_Iris").Checked = true;
                    // In incremental mode, the move from 4000 to 4900 takes the aperture from 40
                    // to 42.
                    iris.Value = 4900;
                    Ui.Call(form, "trackIris_MouseUp", iris, null);
                    Settle(form);
                    Assert.Equal(42, bench.Lens.Aperture);
                    // The slider's ends go to the lens's extreme apertures, 79 and 32.
                    iris.Value = iris.Maximum;
                    Ui.Call(form, "trackIris_MouseUp", iris, null);
                    Settle(form);
                    Assert.Equal(79, bench.Lens.Aperture);
                    iris.Value = iris.Minimum;
                    Ui.Call(form, "trackIris_MouseUp", iris, null);
                    Settle(form);
                    Assert.Equal(32, bench.Lens.Aperture);

                    // A slow drag, half a tick at a time, still moves the lens a whole tick
                    foreach (int value in new[] { 3000, 3200 })
                    {
                        Ui.Wait(60);
                        iris.Value = value;
                        Ui.Call(form, "trackIris_Scroll", iris, EventArgs.Empty);
                    }
                    Ui.Call(form, "trackIris_MouseUp", iris, null);
                    Settle(form);
                    // From the minimum (2800), two 200 moves add up to one 400 tick, so aperture
                    // 32 becomes 33.
                    Assert.Equal(33, bench.Lens.Aperture);
                    form.Close();
                });
            }
        }

        [Fact]
        public void IrisStepPanelMovesTheLens()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Ui.Get<CheckBox>(form, "cbStepperIris").Checked = true;
                    TrackBar steps = Ui.Get<TrackBar>(form, "trackIrisStep");
                    Assert.True(Ui.Get<GroupBox>(form, "gbIrisStep").Visible);
                    // Step positions here match aperture minus 32: the current aperture 40 shows
                    // as step 8 of 0..47.
                    Assert.Equal(new[] { 0, 47, 8 }, new[] { steps.Minimum, steps.Maximum, steps.Value });
                    Ui.Get<Button>(form, "btnIrisCloseStep").PerformClick();
                    Settle(form);
                    // Closing by one step: 40 to 41.
                    Assert.Equal(41, bench.Lens.Aperture);
                    Ui.Wait(60);
                    steps.Value = 20;
                    Ui.Call(form, "trackIrisStep_Scroll", steps, EventArgs.Empty);
                    Settle(form);
                    // A scroll to step 20 gives 32 + 20 = 52.
                    Assert.Equal(52, bench.Lens.Aperture);
                    Ui.Get<CheckBox>(form, "cbIrisIncrementalStep").Checked = true;
                    steps.Value = 25;
                    Ui.Call(form, "trackIrisStep_MouseUp", steps, null);
                    Settle(form);
                    // Incremental from 20 to 25 adds 5: 52 to 57, and the maximum 47 gives 79.
                    Assert.Equal(57, bench.Lens.Aperture);
                    steps.Value = steps.Maximum;
                    Ui.Call(form, "trackIrisStep_MouseUp", steps, null);
                    Settle(form);
                    Assert.Equal(79, bench.Lens.Aperture);
                    form.Close();
                });
                // The stepper-iris choice is kept in settings, so it is reset.
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void RfLensTakesStepRangeFromLensTable()
        {
            using (var bench = Ui.StartBench(Ui.Profile("controller major = 10", "controller minor = 2")))
            {
                Ui.Run(() =>
                {
                    frmLensControl form = new frmLensControl();
                    form.Show();
                    // The stepper choice is made on a throwaway form so the connecting form picks
                    // it up from settings.
                    Ui.Get<CheckBox>(form, "cbStepperIris").Checked = true;
                    form.Close();
                    form = Connect("rbRFLC");
                    TrackBar steps = Ui.Get<TrackBar>(form, "trackIrisStep");
                    // With this controller type and firmware, the step slider spans the raw
                    // aperture values 32..79 and starts at 40.
                    Assert.Equal(new[] { 32, 79, 40 }, new[] { steps.Minimum, steps.Maximum, steps.Value });
                    Ui.Get<Button>(form, "btnIrisOpenStep").PerformClick();
                    Settle(form);
                    // Opening by one step lowers the aperture from 40 to 39.
                    Assert.Equal(39, bench.Lens.Aperture);
                    form.Close();
                });
                // The chosen controller type is saved as the radio button's name.
                Assert.Equal("rbRFLC", Settings.Default.LCtype);
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void LensDataReadSendAndHelp()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TextBox data = Ui.Get<TextBox>(form, "textBox1");
                    Ui.Get<Button>(form, "btnReadLens").PerformClick();
                    // Read Lens shows the status reply, focus and aperture.
                    Assert.Equal("400,40", data.Text);
                    Ui.Get<Button>(form, "btnController").PerformClick();
                    Assert.Equal("Version 3 Rev 12", data.Text);
                    Ui.Get<TextBox>(form, "txtSend").Text = "pz";
                    Ui.Get<Button>(form, "btnSend").PerformClick();
                    // Replies to typed commands are shown raw, with CR LF.
                    Assert.Equal("50\r\n", data.Text);
                    Ui.Get<ToolStripMenuItem>(form, "commandHelpToolStripMenuItem").PerformClick();
                    Form help = Application.OpenForms.Cast<Form>().Single(f => f is frmHelp);
                    // The help window is the only open frmHelp, and its single text box lists the
                    // move commands.
                    Assert.Contains("Moves: fa N", Ui.All<TextBox>(help).Single().Text);
                    form.Close();
                });
            }
        }

        [Fact]
        public void LensPresenceFollowedByHeartbeatOrButton()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    TextBox name = Ui.Get<TextBox>(form, "txtLensName");
                    // A re-attach under the heartbeat, with calibration and an older reply (the
                    // help text) held, shows the lens name again
                    Ui.Get<CheckBox>(form, "cbCalFocus").Checked = true;
                    Ui.Get<ToolStripMenuItem>(form, "commandHelpToolStripMenuItem").PerformClick();
                    Application.OpenForms.Cast<Form>().Single(f => f is frmHelp).Close();
                    bench.Command("detach");
                    Ui.Wait(2500);
                    // Under the heartbeat, a detach is noticed within 2.5 s.
                    Assert.Equal("Lens Not Detected", name.Text);
                    bench.Command("attach");
                    // The re-attach with calibration on is given 6.5 s, since calibration moves
                    // the lens before the name comes back.
                    Ui.Wait(6500);
                    Assert.Equal("EF24-70mm f/2.8L", name.Text);
                    Ui.Get<CheckBox>(form, "cbCalFocus").Checked = false;
                    bench.Command("detach");
                    Ui.Wait(2500);
                    Assert.Equal("Lens Not Detected", name.Text);
                    // With no lens present, the focus panel is disabled.
                    Assert.False(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    // Turning the heartbeat off shows the manual check button, and an attach is
                    // then only noticed when the button is clicked.
                    Ui.Get<CheckBox>(form, "cbLensCheck").Checked = false;
                    Button check = Ui.Get<Button>(form, "btnLensCheck");
                    Assert.True(check.Visible);
                    Ui.Wait(1500);
                    bench.Command("attach");
                    Ui.Wait(1500);
                    // Three seconds after the attach the name is still missing, because nothing
                    // polls the lens.
                    Assert.Equal("Lens Not Detected", name.Text);
                    check.PerformClick();
                    Ui.Wait(1000);
                    Assert.Equal("EF24-70mm f/2.8L", name.Text);
                    Assert.True(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    form.Close();
                });
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void SerialLogReplacedOrAppended()
        {
            using (var bench = Ui.StartBench())
            {
                // The log file already holds a line so the test can tell appending from replacing.
                string log = Path.GetTempFileName();
                File.WriteAllText(log, "old\n");
                Ui.AnswerFile(log);
                // Answering "No" here keeps the old contents and appends the new lines.
                Ui.Answer("MessageBoxForm", f => Ui.Click(f, "No"));
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    // The heartbeat is off so the log holds only the exchange the test sends.
                    Ui.Get<CheckBox>(form, "cbLensCheck").Checked = false;
                    Button button = Ui.Get<Button>(form, "btnLogCOM");
                    button.PerformClick();
                    Assert.Equal("Disable Log", button.Text);
                    Ui.Get<Button>(form, "btnController").PerformClick();
                    // After logging is disabled, the second "vr" must not reach the file.
                    button.PerformClick();
                    Assert.Equal("Enable Log", button.Text);
                    Ui.Get<Button>(form, "btnController").PerformClick();
                    form.Close();
                });
                Assert.Equal("old\nSent: vr\nReceived: Version 3 Rev 12\r\n", File.ReadAllText(log));
                // This time the question goes unanswered, and the log ends up holding only the new
                // exchange.
                Ui.AnswerFile(log);
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Ui.Get<CheckBox>(form, "cbLensCheck").Checked = false;
                    Ui.Get<Button>(form, "btnLogCOM").PerformClick();
                    Ui.Get<Button>(form, "btnController").PerformClick();
                    form.Close();
                });
                Assert.Equal("Sent: vr\nReceived: Version 3 Rev 12\r\n", File.ReadAllText(log));

                // A file that exists but cannot be written is refused with a message
                Ui.Run(() => Assert.False(new iSDKLC().SerialLogPath("/proc/sys/kernel/ostype")));
                // The refusal is reported with this message, and the call returns false.
                Assert.Contains("Can not open the log file for writing.\nFile may be open or we do not have write permissions\nLogging Disabled. ", Ui.Messages);
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void LoadLensNamesSendsNameTable()
        {
            using (var bench = Ui.StartBench())
            {
                string names = Path.GetTempFileName();
                // The table mixes a low id, one whose name contains " or ", an id of 65535, a
                // later id and a line without "=".
                File.WriteAllLines(names, new[] { "1=EF 50mm", "300=Lens A or Lens B", "65535=Unknown", "301=Lens C", "no id" });
                string[] listed = null;
                Ui.AnswerFile(names);
                // The progress form is skipped while its only button is disabled; once it is
                // enabled, its list is captured.
                Ui.Answer("frmLoadProgress", f => !Ui.All<Button>(f).Single().Enabled ? false : (listed = Ui.All<ListBox>(f).Single().Items.Cast<string>().ToArray()) != null);
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    // A second answer for the same form closes it.
                    Ui.Answer("frmLoadProgress", f => Ui.Click(f, "Close"));
                    Ui.Get<ToolStripMenuItem>(form, "loadLensNamesToolStripMenuItem").PerformClick();
                    form.Close();
                });
                Assert.Equal(new[] { "1EF 50mm", "300Lens A", "301Lens C", "0 Name Table Initialized" },
                             new[] { 1, 256, 257, 0 }.Select(id => bench.LensLine.NameTable[id]));
                // Four entries in all: the 65535 line and the line without an id are not sent.
                Assert.Equal(4, bench.LensLine.NameTable.Count);
                // Each list line pairs the command sent with the controller's reply.
                Assert.Equal("sl 256 300Lens A  ->  sl 256 OK", listed[1]);
            }
        }

        [Fact]
        public void ControllerTestPassesOnTheLens()
        {
            using (var bench = Ui.StartBench())
            {
                string[] results = null;
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Ui.Answer("frmControllerTest", f =>
                    {
                        Ui.Click(f, "Start");
                        results = Ui.All<ListBox>(f).Single().Items.Cast<string>().ToArray();
                        f.Close();
                    });
                    Ui.Get<ToolStripMenuItem>(form, "controllerTestToolStripMenuItem").PerformClick();
                    form.Close();
                });
                // Four checks plus a summary line.
                Assert.Equal(5, results.Length);
                Assert.StartsWith("Focus Zero: result 1, read 0 (limit 0) PASSED", results[0]);
                Assert.Equal("Passed 4 of 4", results[4]);
            }
        }

        [Fact]
        public void FocusTestSweepsPlotsAndSavesPng()
        {
            using (var bench = Ui.StartBench())
            {
                string png = Path.GetTempFileName() + ".png";
                string[] peaks = null;
                string title = null;
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Ui.Answer("frmFocusTest", f =>
                    {
                        Ui.Click(f, "Connect Camera Serial");
                        // The sweep runs from 540 to 700 in steps of 40, forward and reverse, plus
                        // a large/small move pass.
                        Ui.Get<NumericUpDown>(f, "nudStartStep").Value = 540;
                        Ui.Get<NumericUpDown>(f, "nudEndStep").Value = 700;
                        Ui.Get<NumericUpDown>(f, "nudStepSize").Value = 40;
                        Ui.Get<CheckBox>(f, "cbReverseDir").Checked = true;
                        Ui.Get<CheckBox>(f, "cbLargeSmallMove").Checked = true;
                        Ui.Click(f, "Test");
                        f.Close();
                    });
                    Ui.Get<ToolStripMenuItem>(form, "focusTestToolStripMenuItem").PerformClick();
                    Plot plot = Application.OpenForms.OfType<Plot>().Single();
                    title = plot.Text;
                    peaks = Ui.All<PlotView>(plot).Single().Model.Annotations.OfType<TextAnnotationBottomLeft>().Select(a => a.Text).ToArray();
                    Ui.AnswerFile(png);
                    Ui.Click(plot, "Save");
                    form.Close();
                });
                // The plot title is the file name: the lens name with "/" replaced by "-", then
                // the range and step size.
                Assert.Equal("EF24-70mm f-2.8L_540-700_Step-40.png", title);
                // Each of the three passes peaks at focus step 620.
                Assert.Equal(new[] { "Max Forward Focus: 620 steps", "Max Reverse Focus: 620 steps", "Max Lrg/Sml Move Focus: 620 steps" }, peaks);
                // The saved file starts with the PNG signature.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));

                // A camera that stops answering reads as 0, and another test can still be run
                bool setupEnabled = false;
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Ui.Answer("frmFocusTest", f =>
                    {
                        Ui.Click(f, "Connect Camera Serial");
                        // Changing the camera line's baud after connecting leaves the camera
                        // silent for the rest of the test.
                        bench.CameraLine.Baud = 19200;
                        Ui.Get<NumericUpDown>(f, "nudStartStep").Value = 540;
                        Ui.Get<NumericUpDown>(f, "nudEndStep").Value = 580;
                        Ui.Get<NumericUpDown>(f, "nudStepSize").Value = 40;
                        for (int i = 0; i < 4; i++)
                            Ui.Answer("MessageBoxForm", g => Ui.Click(g, "Ignore"));
                        Ui.Click(f, "Test");
                        // The setup controls are enabled again after the test, so another test can
                        // be started.
                        setupEnabled = Ui.Get<GroupBox>(f, "gbFocusTestSetup").Enabled;
                        f.Close();
                    });
                    Ui.Get<ToolStripMenuItem>(form, "focusTestToolStripMenuItem").PerformClick();
                    peaks = Ui.All<PlotView>(Application.OpenForms.OfType<Plot>().Single()).Single().Model.Annotations.OfType<TextAnnotationBottomLeft>().Select(a => a.Text).ToArray();
                    form.Close();
                });
                Assert.True(setupEnabled);
                // With the camera silent, every reading is 0, so the forward peak reports 0 steps.
                Assert.Equal(new[] { "Max Forward Focus: 0 steps" }, peaks);
            }
        }
    }
}
