using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CanonController;
using CanonController.Properties;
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
            Ui.Get<RadioButton>(form, controllerType).Checked = true;
            ComboBox ports = Ui.Get<ComboBox>(form, "comboBox1");
            ports.SelectedItem = Ui.LENS_PORT;
            Ui.Get<Button>(form, "btnConnect").PerformClick();
            Ui.Wait(300);
            return form;
        }

        [Fact]
        public void StartListsPortsAndRestoresSettings()
        {
            Settings.Default.LCtype = "rbEFLC";
            Settings.Default.StepIris = true;
            Settings.Default.CalibrateFocus = true;
            Settings.Default.LensHeartbeat = false;
            Settings.Default.Save();
            using (Ui.StartBench())
            {
                string[] items = null;
                bool efChecked = false, stepIris = false, calFocus = false, heartbeat = true;
                Ui.Answer("frmLensControl", f =>
                {
                    items = Ui.Get<ComboBox>(f, "comboBox1").Items.Cast<string>().ToArray();
                    efChecked = Ui.Get<RadioButton>(f, "rbEFLC").Checked;
                    stepIris = Ui.Get<CheckBox>(f, "cbStepperIris").Checked;
                    calFocus = Ui.Get<CheckBox>(f, "cbCalFocus").Checked;
                    heartbeat = Ui.Get<CheckBox>(f, "cbLensCheck").Checked;
                    f.Close();
                });
                Ui.Run(() => typeof(frmLensControl).Assembly.GetType("CanonController.Program")
                    .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
                Settings.Default.Reset();
                Assert.Equal(SerialPort.GetPortNames(), items);
                Assert.Contains(Ui.LENS_PORT, items);
                Assert.True(efChecked && stepIris && calFocus && !heartbeat);
            }
        }

        [Fact]
        public void ConnectFillsVersionLensAndPanels()
        {
            using (var bench = Ui.StartBench())
            {
                Ui.Run(() =>
                {
                    frmLensControl form = Connect();
                    Assert.Equal("Version 3 Rev 12", Ui.Get<Label>(form, "lblCLCversion").Text);
                    Assert.Equal("EF24-70mm f/2.8L", Ui.Get<TextBox>(form, "txtLensName").Text);
                    TrackBar focus = Ui.Get<TrackBar>(form, "trackFocus");
                    Assert.True(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    Assert.Equal(new[] { 0, 1000, 400 }, new[] { focus.Minimum, focus.Maximum, focus.Value });
                    TrackBar iris = Ui.Get<TrackBar>(form, "trackIris");
                    Assert.Equal(new[] { 2800, 21600, 4000 }, new[] { iris.Minimum, iris.Maximum, iris.Value });
                    Ui.Get<Button>(form, "btnDisconnect").PerformClick();
                    Assert.False(Ui.Get<GroupBox>(form, "gbFocus").Enabled);
                    Assert.True(Ui.Get<Button>(form, "btnConnect").Enabled);
                    form.Close();
                });
            }
        }
    }
}
