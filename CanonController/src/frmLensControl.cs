/*
 * Runs the main lens-control window, which turns user actions into calls on one shared iSDKLC
 * object (myLens) over the serial port chosen in the combo box. Connecting opens the port,
 * subscribes to lens presence changes and then fills the focus and iris panels from values read
 * back from the lens. Slider drags send commands at most every 50 ms, and mouse-up sends the final
 * position and re-reads the lens. Two iris panels share one last-sent value: an f-stop panel
 * scaled by 1000 and a raw step panel, chosen by cbStepperIris. Disconnecting unsubscribes,
 * disables the panels and closes the port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CanonController.Properties;
using elveTix;

namespace CanonController
{
    public partial class frmLensControl : Form
    {
        /// <summary>
        /// Port name taken from the combo box; update_combo and comboBox1_SelectedIndexChanged keep
        /// it in step with the selection.
        /// </summary>
        string PORT = "";
        /// <summary>
        /// Last focus position actually sent to the lens, so drag and mouse-up events skip values
        /// already sent.
        /// </summary>
        Int32 FocusLastUpdateValue;
        /// <summary>
        /// Last iris position sent, shared by both iris panels: f-stop times 1000 on trackIris, raw
        /// step number on trackIrisStep, so its meaning depends on which panel was last set up.
        /// </summary>
        Int32 IrisLastUpdateValue;
        iSDKLC myLens = new iSDKLC();

        /// <summary>
        /// Time since the last command sent while dragging; scroll handlers send only after more
        /// than 50 ms, then restart it.
        /// </summary>
        Stopwatch FocusRateLimiter = new Stopwatch();
        Stopwatch IrisRateLimiter = new Stopwatch();
        bool ManualFocusAvailable;
        /// <summary>
        /// Cached from myLens.RFlens on connect; it selects how the iris step range and tick
        /// spacing are read.
        /// </summary>
        bool RF_LENS;

        #region FormSetup and Port Control
        public frmLensControl()
        {
            // The layout code runs first, so the enabled states below and the tooltips set in
            // SetupToolTips override the designer's values.
            InitializeComponent();
            Text = "belbetec Canon Lens Controller";
            btnDisconnect.Enabled = false;
            btnConnect.Enabled = true;
            gbFocus.Enabled = false;
            gbIris.Enabled = false;
            gbIrisStep.Enabled = false;
            btnController.Enabled = false;
            // Filling the combo selects index 0, which raises SelectedIndexChanged and runs the
            // disconnect handler even before any port has been opened.
            update_combo();
            SetupToolTips();
        }

        /// <summary>
        /// Handles myLens.LensPresenceChanged and is also called directly after connecting, so the
        /// panels fill at once without waiting for a presence change.
        /// </summary>
        private void LensAttachDetach(object sender, EventArgs e)
        {
            if (myLens.LensPresent())
            {
                LensAttached();
            }
            else
            {
                LensDetached();
            }
        }
        private void LensAttached()
        {
            // Control changes go through SafeInvoke, so the same code serves the direct call from
            // the connect handler and the event.
            txtLensName.SafeInvoke(d => d.Text = myLens.GetLensName());
            this.SafeInvoke(m => m.SetupFocus());
            this.SafeInvoke(m => m.SetupIris());

        }
        private void LensDetached()
        {
            txtLensName.SafeInvoke(d => d.Text = "Lens Not Detected");
            gbFocus.SafeInvoke(d => d.Enabled = false);
            gbIris.SafeInvoke(d => d.Enabled = false);
            gbIrisStep.SafeInvoke(d => d.Enabled = false);
            lblManFocus.SafeInvoke(d => d.Visible = false);
        }

        private void SetupToolTips()
        {
            toolTip.SetToolTip(this.btnSaveFocus, "Saves current focus to EEPROM");
            toolTip.SetToolTip(this.btnRestoreFocus, "Restores saved focus position");
            toolTip.SetToolTip(this.cbCalFocus, "Calibrates focus each time the serial port is connected");
            toolTip.SetToolTip(this.cbLensCheck, "Polls lens state periodically");
            toolTip.SetToolTip(this.btnFocusRefresh, "Updates form with current focus values");
            toolTip.SetToolTip(this.btnIrisRefresh, "Updates form with current aperature values");
            // Runs after InitializeComponent, so this text replaces the designer's tooltip for
            // cb_Incremental_Iris.
            toolTip.SetToolTip(this.cb_Incremental_Iris, "Adjust iris incremental rather than absolute (less accurate).");
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            bool PortOpened = false;
            // Retries until PortOpen succeeds or the user answers No, which exits the application.
            // A return of -1 means the open failed, and the second argument is true for every
            // controller type except rbCLC.
            do
            {
                Cursor.Current = Cursors.WaitCursor;
                // The handler is attached before opening, so a presence change raised during
                // PortOpen already reaches the form. It is detached first, so a retry does not
                // attach it twice.
                myLens.LensPresenceChanged -= LensAttachDetach;
                myLens.LensPresenceChanged += LensAttachDetach;
                if (myLens.PortOpen(PORT, !rbCLC.Checked, false) != -1)
                {
                    PortOpened = true;
                    break;
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show("Initialize Port Failed", " Retry?", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.No)
                    {
                        Application.Exit();
                        break;
                    }
                    else if (dialogResult != DialogResult.Yes)
                    {
                        break;
                    }
                }
                Cursor.Current = Cursors.Default;
            } while (true);
            if (PortOpened)
            {
                RF_LENS = myLens.RFlens;
                ReadCLCversion();
                // The firmware loader stays disabled while the port is open and is enabled again
                // on disconnect, matching its "Port must be disconnected" tooltip.
                firmwareLoaderToolStripMenuItem.Enabled = false;
                btnDisconnect.Enabled = true;
                btnConnect.Enabled = false;
                btnReadLens.Enabled = true;
                btnController.Enabled = true;
                btnSend.Enabled = true;
                Cursor.Current = Cursors.Default;
                myLens.LensHeartbeat(cbLensCheck.Checked);
                LensAttachDetach(null, null);
            }
            // Saves the chosen controller radio button by control name whether or not the port
            // opened; frmLensControl_Load finds it by that name on the next start. If neither
            // rbCLC nor rbEFLC is checked, rbRFLC's name is stored.
            Settings.Default.LCtype = this.rbCLC.Checked ? this.rbCLC.Name : rbEFLC.Checked ? rbEFLC.Name : rbRFLC.Name;
            Settings.Default.Save();
        }
        private void ReadCLCversion()
        {
            lblCLCversion.Text = myLens.GetVersion();
            // Decimal comparison on the controller firmware version: 3.12 or higher enables the
            // manual-focus check, while 3.11 hides btnCheckFocusSwitch and makes
            // CheckLensManualFocus always return false.
            ManualFocusAvailable = myLens.FirmwareVersion >= 3.12m;
            btnCheckFocusSwitch.Visible = ManualFocusAvailable;
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // Unsubscribes first, so no presence event can run LensAttached or LensDetached while
            // controls are disabled and the port closes.
            myLens.LensPresenceChanged -= LensAttachDetach;
            Thread.Sleep(500);
            firmwareLoaderToolStripMenuItem.Enabled = true;
            btnDisconnect.Enabled = false;
            btnReadLens.Enabled = false;
            btnConnect.Enabled = true;
            gbFocus.Enabled = false;
            gbIris.Enabled = gbIrisStep.Enabled = false;
            btnController.Enabled = false;
            btnSend.Enabled = false;
            lblCLCversion.Text = "";
            myLens.PortClose();
        }

        private void frmLensControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form runs the full disconnect path before saving, so settings changed by
            // bound checkboxes and cbStepperIris are saved.
            btnDisconnect_Click(null, null);
            Settings.Default.Save();
        }
        #endregion

        #region Focus and Iris Control
        /// <summary>
        /// Reads the focus range and the current position, then sets up the slider. It stops early
        /// when the lens reports manual focus.
        /// </summary>
        private void SetupFocus()
        {
            if (CheckLensManualFocus())
                return;
            Int32 FocusFar = 0;
            Int32 FocusNear = 0;
            Int32 FocusCurrent = 0;
            Cursor.Current = Cursors.WaitCursor;

            FocusFar = myLens.GetFocusFar();
            FocusNear = myLens.GetFocusNear();
            FocusCurrent = myLens.GetFocusCurrent();

            lblFocusFar.Text = FocusFar.ToString();
            // If the lens reports a current position beyond the far or near limit, that limit is
            // moved to it, because TrackBar.Value must lie within Minimum..Maximum. Example: far
            // 1000, near 0, current 1050 gives a range of 0..1050 and a tick every (1050-0)/20 = 52.
            if (FocusCurrent > FocusFar) FocusFar = FocusCurrent;
            if (FocusCurrent < FocusNear) FocusNear = FocusCurrent;
            lblFocusFar.Text = FocusFar.ToString();
            lblFocusNear.Text = FocusNear.ToString();

            trackFocus.Minimum = FocusNear;
            trackFocus.Maximum = FocusFar;
            trackFocus.Value = FocusCurrent;
            FocusLastUpdateValue = FocusCurrent;
            lblFocusValue.Text = trackFocus.Value.ToString();
            trackFocus.TickFrequency = (FocusFar - FocusNear) / 20;
            gbFocus.Enabled = true;
            FocusRateLimiter.Start();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true when the lens is in manual focus; every focus action checks this first and
        /// does nothing in that case.
        /// </summary>
        private bool CheckLensManualFocus()
        {
            bool LensManual = false;
            if (ManualFocusAvailable)
            {
                LensManual = !myLens.AutoFocusMode;
                // A visible label means manual focus was seen last time. The code sends "la" and
                // blocks the UI thread for 4 seconds before showing the label again and enabling
                // gbFocus from the new reading.
                if (lblManFocus.Visible)
                {
                    Cursor = Cursors.WaitCursor;
                    lblManFocus.Visible = false;
                    myLens.PortWrite("la");
                    Thread.Sleep(4000);
                    Cursor = Cursors.Default;
                }
                lblManFocus.Visible = LensManual;
                gbFocus.Enabled = !LensManual;
            }
            return LensManual;
        }

        /// <summary>
        /// Fills whichever iris panel is selected but enables both group boxes; the other one stays
        /// hidden by its Visible setting.
        /// </summary>
        private void SetupIris()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (cbStepperIris.Checked)
                SetupIrisStep();
            else
                SetupIrisFstop();

            IrisRateLimiter.Start();
            gbIris.Enabled = gbIrisStep.Enabled = true;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Maps f-stop values onto the integer slider by multiplying by 1000 and truncating. For
        /// example, 2.8..22 becomes 2800..22000, and the maximum is raised if the current value
        /// reads higher.
        /// </summary>
        private void SetupIrisFstop()
        {
            double MinIris = 0;
            double MaxIris = 0;
            double CurIris = 0;
            MinIris = myLens.GetIrisMin();
            MaxIris = myLens.GetIrisMax();
            CurIris = myLens.GetIrisCurrent();

            lbl_IrisMin.Text = MinIris.ToString();
            lbl_IrisMax.Text = MaxIris.ToString();
            lblIrisValue.Text = CurIris.ToString();
            trackIris.Minimum = (int)(MinIris * 1000);
            trackIris.Maximum = (int)(MaxIris * 1000);
            trackIris.Maximum = (trackIris.Maximum < (int)(CurIris * 1000)) ? (int)(CurIris * 1000) : trackIris.Maximum;
            trackIris.Value = (int)(CurIris * 1000);
            IrisLastUpdateValue = trackIris.Value;
            int MaxIrisSteps = myLens.GetIrisSteps();
            // RF lenses report finer steps, so their count is divided by 50 first. With 100 steps
            // on a non-RF lens, (22000-2800)/100 gives a tick of 192. An RF lens reporting 5000
            // steps gives 5000/50 = 100 and the same 192. The buttons step by this value.
            trackIris.TickFrequency = ((trackIris.Maximum - trackIris.Minimum) / ((RF_LENS ? MaxIrisSteps / 50 : MaxIrisSteps)));
            trackIris.SmallChange = trackIris.TickFrequency;
            lbl_IrisInfo.Text = "Iris Steps: " + MaxIrisSteps.ToString();
        }
        private void SetupIrisStep()
        {
            // RF lenses give their step range as raw replies to "GE 6" (maximum) and "GE 4"
            // (minimum), parsed as integers. Other lenses use 0..GetIrisSteps(). The maximum is
            // set before the minimum.
            if (RF_LENS)
            {
                trackIrisStep.Maximum = Int32.Parse(myLens.PortWrite("GE 6"));
                trackIrisStep.Minimum = Int32.Parse(myLens.PortWrite("GE 4"));
            }
            else
            {
                trackIrisStep.Maximum = myLens.GetIrisSteps();
                trackIrisStep.Minimum = 0;
            }
            lbl_IrisMaxStep.Text = trackIrisStep.Maximum.ToString();
            int STEP = GetCurrentIrisStep();
            trackIrisStep.Value = STEP;
            lbl_IrisValueStep.Text = STEP.ToString();
            lbl_IrisStepInfo.Text = "F-Stop Equivalent: " + myLens.GetIrisCurrent().ToString();
            IrisLastUpdateValue = trackIrisStep.Value;
            lbl_IrisMinStep.Text = trackIrisStep.Minimum.ToString();
        }

        /// <summary>
        /// The reply to "pa" is comma-separated and its first field is the current step. For
        /// example, "120,..." returns 120.
        /// </summary>
        private Int32 GetCurrentIrisStep()
        {
            string[] p = myLens.PortWrite("pa").Split(',');
            return Convert.ToInt32(p[0]);
        }
        #endregion

        #region Serialport
        /// <summary>
        /// Closes any open connection before the port name changes, so the old port is not left
        /// open under a new PORT value.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDisconnect_Click(sender, e);
            PORT = comboBox1.SelectedItem.ToString();
        }

        private void BtnReadLens_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            textBox1.Text = myLens.GetLensStatus();
            textBox1.Refresh();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Moves focus one unit per click without the rate limiter and sends the new absolute
        /// position at once. At the slider limit nothing is sent.
        /// </summary>
        private void btnFocusNear_Click(object sender, EventArgs e)
        {
            if (CheckLensManualFocus())
                return;
            if (this.trackFocus.Value != this.trackFocus.Minimum)
            {
                this.trackFocus.Value--;
                this.lblFocusValue.Text = this.trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
            }
        }

        private void btnFocusFar_Click(object sender, EventArgs e)
        {
            if (CheckLensManualFocus())
                return;
            if (this.trackFocus.Value != this.trackFocus.Maximum)
            {
                this.trackFocus.Value++;
                this.lblFocusValue.Text = this.trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
            }
        }

        /// <summary>
        /// Lowers the scaled f-stop by one tick, clamped to the minimum, then reuses the mouse-up
        /// path to send it. Example: value 2900, tick 192, minimum 2800 gives 2708, which is
        /// clamped to 2800, so mouse-up sends SetIrisOpen. Clicking at the minimum sends
        /// SetIrisOpen again.
        /// </summary>
        private void btnIrisOpen_Click(object sender, EventArgs e)
        {
            if (this.trackIris.Value != this.trackIris.Minimum)
            {
                this.trackIris.Value = ((this.trackIris.Value - this.trackIris.TickFrequency) < this.trackIris.Minimum) ? this.trackIris.Minimum : this.trackIris.Value - this.trackIris.TickFrequency;
                this.trackIris_MouseUp(sender, null);
            }
            else
            {
                myLens.SetIrisOpen();
            }
        }

        /// <summary>
        /// Mirror of btnIrisOpen_Click: raises the value by one tick, clamped to the maximum, and
        /// sends SetIrisClosed once the maximum is reached.
        /// </summary>
        private void IrisClose_Click(object sender, EventArgs e)
        {
            if (trackIris.Value < trackIris.Maximum)
            {
                trackIris.Value = (trackIris.Value + trackIris.TickFrequency > trackIris.Maximum) ? trackIris.Maximum : trackIris.Value + trackIris.TickFrequency;
                trackIris_MouseUp(sender, null);
            }
            else
            {
                myLens.SetIrisClosed();
            }
        }


        private void btnController_Click(object sender, EventArgs e)
        {
            textBox1.Clear();
            textBox1.Text = myLens.GetVersion();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Sends the typed text as a raw command and shows the controller's reply in the data
            // box.
            textBox1.Text = myLens.PortWrite(this.txtSend.Text);
            Cursor.Current = Cursors.Default;
        }

        private void commandHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmHelp FH = new frmHelp(myLens.PortWrite("?"));
            FH.Show();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            btnDisconnect_Click(null, null);
            update_combo();
        }

        /// <summary>
        /// Lists the serial ports present now. Setting SelectedIndex raises SelectedIndexChanged,
        /// which disconnects and sets PORT. With no ports, the combo box and Connect stay disabled
        /// until a refresh finds one.
        /// </summary>
        private void update_combo()
        {
            comboBox1.Items.Clear();
            string[] Ports = SerialPort.GetPortNames();
            if (Ports.Length > 0)
            {
                foreach (string port in Ports)
                {
                    comboBox1.Items.Add(port);
                }
                comboBox1.SelectedIndex = 0;
                PORT = comboBox1.SelectedItem.ToString();
                comboBox1.Enabled = btnConnect.Enabled = true;
            }
            else
            {
                comboBox1.Text = "No ports found";
                comboBox1.Enabled = false;
                btnConnect.Enabled = false;
            }
        }

        /// <summary>
        /// While dragging, sends at most one position per 50 ms. trackFocus_MouseUp sends the final
        /// value without the limiter, so the last position always reaches the lens.
        /// </summary>
        private void trackFocus_Scroll(object sender, EventArgs e)
        {
            if (CheckLensManualFocus())
                return;
            if ((trackFocus.Value != FocusLastUpdateValue) && FocusRateLimiter.ElapsedMilliseconds > 50)
            {
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
                FocusLastUpdateValue = trackFocus.Value;
                FocusRateLimiter.Restart();
            }
        }

        private void trackIris_Scroll(object sender, EventArgs e)
        {
            if ((trackIris.Value != IrisLastUpdateValue) && IrisRateLimiter.ElapsedMilliseconds > 50)
            {
                if (cb_Incremental_Iris.Checked)
                {
                    // Incremental mode turns the slider change into whole ticks by integer
                    // division, which drops any remainder. Example: (5000-4616)/192 = 2, while a
                    // move of 300 gives 1. A move of less than one tick waits for more.
                    int step = (trackIris.Value - IrisLastUpdateValue) / trackIris.TickFrequency;
                    if (step == 0)
                        return;
                    myLens.SetIrisIncremental(step);
                }
                else
                {
                    myLens.SetIrisAbsolute((double)trackIris.Value / 1000);
                }
                // Shows the iris value read back from the lens, not the slider value.
                lblIrisValue.Text = myLens.GetIrisCurrent().ToString();
                IrisLastUpdateValue = trackIris.Value;
                IrisRateLimiter.Restart();
            }
        }

        private void trackFocus_MouseUp(object sender, MouseEventArgs e)
        {
            if (CheckLensManualFocus())
                return;
            if (trackFocus.Value != FocusLastUpdateValue)
            {
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
                FocusLastUpdateValue = trackFocus.Value;
            }
        }

        /// <summary>
        /// Values at either end of the slider send the open or closed command instead of a
        /// position. Afterwards the reported iris is read back and the slider snaps to it, widening
        /// the maximum if needed, so the next change is measured from the lens's real position.
        /// </summary>
        private void trackIris_MouseUp(object sender, MouseEventArgs e)
        {
            if (trackIris.Value != IrisLastUpdateValue)
            {
                if (trackIris.Value == trackIris.Minimum)
                {
                    myLens.SetIrisOpen();
                }
                else if (trackIris.Value == trackIris.Maximum)
                {
                    myLens.SetIrisClosed();
                }
                else if (cb_Incremental_Iris.Checked)
                {
                    int step = (trackIris.Value - IrisLastUpdateValue) / trackIris.TickFrequency;
                    myLens.SetIrisIncremental(step);
                }
                else
                {
                    myLens.SetIrisAbsolute((double)trackIris.Value / 1000);
                }
                double CurIrisValue = myLens.GetIrisCurrent();
                lblIrisValue.Text = CurIrisValue.ToString();
                trackIris.Maximum = trackIris.Maximum < (int)(CurIrisValue * 1000) ? (int)(CurIrisValue * 1000) : trackIris.Maximum;
                trackIris.Value = (int)(CurIrisValue * 1000);
                IrisLastUpdateValue = trackIris.Value;
            }
        }
        #endregion

        #region Lens functions

        /// <summary>
        /// Each line has the form ID=name. IDs below 256 keep their own number as the short ID, and
        /// larger IDs take short IDs counting up from 256. For example, "300=Lens A or Lens B"
        /// becomes "sl 256 300" followed directly by "Lens A", so any space before the name must
        /// come from the file.
        /// </summary>
        private void loadLensNamesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "txt file|*.txt|All|*.*";
            fd.Title = "Choose Lens List file";

            if (fd.ShowDialog() != DialogResult.OK)
                return;

            ushort ID;
            ushort ShortID = 256;
            string LNAME;

            Cursor.Current = Cursors.WaitCursor;
            List<string> LN = new List<string>();
            foreach (string s in System.IO.File.ReadAllLines(fd.FileName))
            {
                string[] s2 = s.Split('=');

                if (ushort.TryParse(s2[0], out ID) && s2.Length > 1)
                {
                    ushort shortID = (ID < 256 || ID == 0xFFFF) ? ID : ShortID++;
                    LNAME = s2[1];
                    if (LNAME.Contains(" or "))
                        LNAME = LNAME.Substring(0, LNAME.IndexOf(" or "));
                    else
                        LNAME = LNAME.Substring(0, LNAME.Length);

                    // An ID of 0xFFFF is not sent, and takes no short ID.
                    if (ID != 0xFFFF)
                        LN.Add(("sl " + shortID.ToString() + " " + ID.ToString() + LNAME));
                }
            }
            // The closing command is always last in the list, after every name. frmLoadProgress
            // receives the whole list and myLens.
            LN.Add(("sl 0 0 Name Table Initialized"));
            frmLoadProgress FPROG = new frmLoadProgress(myLens, LN){Left = this.Left, Top = (this.Bottom - this.Top) / 2 };
            FPROG.ShowDialog();
            FPROG.Dispose();
            fd.Dispose();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Turns lens polling on or off. The manual presence button is shown only when polling is
        /// off.
        /// </summary>
        private void cbLensCheck_CheckedChanged(object sender, EventArgs e)
        {
            myLens.LensHeartbeat(cbLensCheck.Checked);
            btnLensCheck.Visible = !cbLensCheck.Checked;
        }
        private void btnLensCheck_Click(object sender, EventArgs e)
        {
            // The return value is not used here.
            myLens.LensPresent();
        }
        private void btnFocusRefresh_Click(object sender, EventArgs e)
        {
            SetupFocus();
        }
        private void btnIrisRefresh_Click(object sender, EventArgs e)
        {
            SetupIris();
        }
        private void btnCalFocus_CheckedChanged(object sender, EventArgs e)
        {
            myLens.FocusCalibrationOnConnect(cbCalFocus.Checked);
        }

        private void controllerTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // btnSend is enabled only between connect and disconnect, so it serves as the
            // port-open test. A lens must also be present.
            if (btnSend.Enabled && myLens.LensPresent())
            {
                frmControllerTest fCT = new frmControllerTest(myLens){Left = this.Left, Top = (this.Bottom - this.Top) / 2 };
                fCT.ShowDialog();
                fCT.Dispose();
            }
            else
            {
                MessageBox.Show("Port must be open and lens connected to perform test.", "Can not perform Test.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnSaveFocus_Click(object sender, EventArgs e)
        {
            myLens.SaveFocusState();
        }

        /// <summary>
        /// Sends the restore command, blocks for 4 seconds, then re-reads the focus range and
        /// position into the slider.
        /// </summary>
        private void btnRestoreFocus_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            myLens.RestoreFocusSatate();
            Thread.Sleep(4000);
            SetupFocus();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The button text also records whether logging is on. The dialog's own overwrite prompt is
        /// turned off and replaced by a Yes/No choice: Yes deletes the file, and No keeps it and
        /// passes the same path. An empty path stops logging.
        /// </summary>
        private void btnLogCOM_Click(object sender, EventArgs e)
        {
            if (btnLogCOM.Text == "Enable Log")
            {
                string LogPath = "";
                SaveFileDialog FILE = new SaveFileDialog();
                FILE.Filter = "Text File|*.txt";
                FILE.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                FILE.OverwritePrompt = false;
                if (FILE.ShowDialog() == DialogResult.OK)
                {
                    LogPath = FILE.FileName;
                    if (System.IO.File.Exists(LogPath))
                    {
                        DialogResult YESNO = MessageBox.Show("File exists. Delete?\n Yes to Delete No to Append.",
                                                             "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (YESNO == DialogResult.Yes)
                            System.IO.File.Delete(LogPath);
                    }
                    myLens.SerialLogPath(LogPath);
                    btnLogCOM.Text = "Disable Log";
                }
            }
            else
            {
                myLens.SerialLogPath("");
                btnLogCOM.Text = "Enable Log";
            }

        }

        private void focusTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (btnSend.Enabled && myLens.LensPresent())
            {
                // The test window starts from the focus and iris values read from the lens at the
                // moment of opening.
                frmFocusTest fFT = new frmFocusTest(myLens, myLens.GetFocusCurrent(), myLens.GetIrisCurrent()){Left = this.Left, Top = (this.Bottom - this.Top) / 2 };
                fFT.ShowDialog();
            }
            else
            {
                MessageBox.Show("Port must be open and lens connected to perform test.", "Can not perform Test.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        #endregion

        private void firmwareLoaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmFirmware(){Left = this.Left, Top = (this.Bottom - this.Top) / 2 }.ShowDialog();
        }

        private void btnCheckFocusSwitch_Click(object sender, EventArgs e)
        {
            SetupFocus();
        }

        /// <summary>
        /// gbIrisStep is moved onto gbIris's position and the window is shrunk, so the two iris
        /// panels share one place. Setting cbStepperIris raises its handler only if the value
        /// changes, so visibility is also set here for the unchanged case.
        /// </summary>
        private void frmLensControl_Load(object sender, EventArgs e)
        {
            Text = Text + " " + Application.ProductVersion;
            gbIrisStep.Location = gbIris.Location;
            cbStepperIris.Checked = Settings.Default.StepIris;
            Size = new System.Drawing.Size(957, 557);
            gbIris.Visible = !cbStepperIris.Checked;
            gbIrisStep.Visible = !gbIris.Visible;
            // Finds the saved controller radio button by name, searching child controls
            // recursively. If it is not found, none is checked.
            var c = Controls.Find(Settings.Default.LCtype, true).FirstOrDefault();
            if (c != null)
                (c as RadioButton).Checked = true;
        }

        /// <summary>
        /// Stores the mode and swaps the visible iris panel. SetupIris runs only while the port and
        /// lens are connected; it also resets IrisLastUpdateValue to the new panel's units.
        /// </summary>
        private void CbStepperIris_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.StepIris = cbStepperIris.Checked;
            gbIris.Visible = !cbStepperIris.Checked;
            gbIrisStep.Visible = !gbIris.Visible;
            if (myLens.PortConnected && myLens.LensConnected)
            {
                SetupIris();
            }
        }

        /// <summary>
        /// Unlike the f-stop panel, this sends on every mouse-up even if the value has not changed.
        /// Endpoints send open or closed. Incremental mode sends the step difference directly, and
        /// absolute mode sends "ma" with the step number.
        /// </summary>
        private void trackIrisStep_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.trackIrisStep.Value == this.trackIrisStep.Minimum)
            {
                myLens.SetIrisOpen();
            }
            else if (this.trackIrisStep.Value == trackIrisStep.Maximum)
            {
                myLens.SetIrisClosed();
            }
            else if (cbIrisIncrementalStep.Checked)
            {
                myLens.SetIrisIncremental(trackIrisStep.Value - IrisLastUpdateValue);
            }
            else
            {
                myLens.PortWrite("ma " + trackIrisStep.Value.ToString());
            }
            IrisLastUpdateValue = trackIrisStep.Value;
            lbl_IrisStepInfo.Text = "F-Stop Equivalent: " + myLens.GetIrisCurrent().ToString();
            lbl_IrisValueStep.Text = IrisLastUpdateValue.ToString();
        }

        /// <summary>
        /// Same 50 ms limit as the other sliders; mouse-up sends the final step.
        /// </summary>
        private void trackIrisStep_Scroll(object sender, EventArgs e)
        {
            if ((trackIrisStep.Value != IrisLastUpdateValue) && IrisRateLimiter.ElapsedMilliseconds > 50)
            {
                if (cbIrisIncrementalStep.Checked)
                {
                    myLens.SetIrisIncremental(trackIrisStep.Value - IrisLastUpdateValue);
                }
                else
                {
                    myLens.PortWrite("ma " + trackIrisStep.Value.ToString());
                }
                IrisLastUpdateValue = trackIrisStep.Value;
                lbl_IrisStepInfo.Text = "F-Stop Equivalent: " + myLens.GetIrisCurrent().ToString();
                lbl_IrisValueStep.Text = IrisLastUpdateValue.ToString();
                IrisRateLimiter.Restart();
            }
        }

        /// <summary>
        /// Moves one step and sends it through the mouse-up handler. At the maximum it sends
        /// SetIrisClosed again.
        /// </summary>
        private void btnIrisCloseStep_Click(object sender, EventArgs e)
        {
            if (trackIrisStep.Value != trackIrisStep.Maximum)
            {
                trackIrisStep.Value++;
                trackIrisStep_MouseUp(sender, null);
            }
            else
            {
                myLens.SetIrisClosed();
            }
        }

        private void btnIrisOpenStep_Click(object sender, EventArgs e)
        {
            if (trackIrisStep.Value != trackIrisStep.Minimum)
            {
                trackIrisStep.Value--;
                trackIrisStep_MouseUp(sender, null);
            }
            else
            {
                myLens.SetIrisOpen();
            }
        }
    }
}
