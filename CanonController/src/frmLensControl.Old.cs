/*
 * Drives a lens controller over a serial port from one form. The user picks a port from the combo
 * box and connects. From then on, lens attach and detach events from the iSDKLC object rebuild the
 * focus and iris sliders from values read off the lens. Slider scrolls, the step buttons and mouse
 * releases send absolute focus or iris positions back through the same object. The last sent
 * position and a stopwatch per axis throttle scrolling. Other menu items and buttons forward raw
 * commands, load lens-name tables from a text file through a progress form, and open a test form
 * that shares the same iSDKLC instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using elveTix;

namespace CanonController
{
    /// <summary>
    /// Main window. It holds the only iSDKLC instance and passes it to the help, load-progress and
    /// test forms it opens.
    /// </summary>
    public class frmLensControl : Form
    {

        #region windows form stuff
        private Label label1;
        private Label label4;
        private TrackBar trackFocus;
        private Label lblFocusValue;
        private TrackBar trackIris;
        private Label lblIrisValue;
        private Label label11;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private GroupBox groupBox1;
        private Button btnConnect;
        private Button btnDisconnect;
        private ComboBox comboBox1;
        private GroupBox gbFocus;
        private GroupBox gbIris;
        private GroupBox gbLensData;
        private Button btnReadLens;
        private TextBox textBox1;
        private Button btnFocusNear;
        private Button btnFocusFar;
        private Button btnIrisOpen;
        private Button btnIrisClose;
        private Label label18;
        private Label label17;
        private Button btnController;
        private Label label2;
        private Label label3;
        private TextBox txtSend;
        private Button btnSend;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem commandHelpToolStripMenuItem;
        private Label label5;
        private ToolStripMenuItem memoryToolStripMenuItem;
        private Button btnRefresh;
        private Label label6;
        private TextBox txtLensName;
        private ToolStripMenuItem loadLensNamesToolStripMenuItem;
        private CheckBox cbLensCheck;
        private Button btnLensCheck;
        private Button btnFocusRefresh;
        private Button btnIrisRefresh;
        private CheckBox cbCalFocus;
        private ToolStripMenuItem controllerTestToolStripMenuItem;
        private Button btnRestoreFocus;
        private Button btnSaveFocus;
        private ToolTip toolTip;
        #endregion windows form stuff


        // Class variables
        private int FocusLastUpdateValue;   // last update value to avoid lens commands when hovering in the same spot
        /// <summary>
        /// Kept in slider units (tenths of the iris value) and compared with trackIris.Value, so a
        /// sub-tick change never triggers a send.
        /// </summary>
        private double IrisLastUpdateValue;   // last update value to avoid lens commands when hovering in the same spot
        /// <summary>
        /// Stays empty until update_combo or a combo selection sets it; btnConnect_Click passes
        /// whatever it holds to PortOpen.
        /// </summary>
        private string PORT = "";  // Communications port name, eg COM1
        /// <summary>
        /// All serial traffic goes through this one object, including commands sent by child forms.
        /// </summary>
        private iSDKLC myLens = new iSDKLC();  // create the canon lens control object so we can use the functions
        /// <summary>
        /// Scroll handlers send a new position only when more than 50 ms have passed since the last
        /// send. The stopwatches only start once SetupFocus or SetupIris has run.
        /// </summary>
        private Stopwatch FocusRateLimiter = new Stopwatch();
        private Stopwatch IrisRateLimiter = new Stopwatch();


        // Constructor
        public frmLensControl()
        {
            // InitializeComponent must run first, because the lines after it and update_combo
            // touch controls it creates.
            InitializeComponent();
            Text = "belbetec Canon Lens Controller";
            btnDisconnect.Enabled = false;
            btnConnect.Enabled = true;
            // Focus and iris stay disabled until a lens attach event, or a refresh, has loaded
            // real ranges into the sliders.
            gbFocus.Enabled = false;
            gbIris.Enabled = false;
            btnController.Enabled = false;
            // Filling the combo selects index 0. That raises comboBox1_SelectedIndexChanged, which
            // sets PORT before any connect.
            update_combo();
            SetupToolTips();
        }


        // Lens Presence Change Event
        // Called when lens attach or detach event occured
        private void LensAttachDetach(object sender, EventArgs e)
        {
            // Raised through myLens.LensPresenceChanged. The presence is asked for again here
            // instead of being taken from the event args.
            if (myLens.LensPresent())
                LensAttached();
            else
                LensDetached();
        }


        // Lens Attached Event
        private void LensAttached()
        {
            // Every control update in the attach and detach paths goes through SafeInvoke rather
            // than setting properties directly.
            txtLensName.SafeInvoke(d => d.Text = myLens.GetLensName());
            this.SafeInvoke( m => m.SetupFocus());
            this.SafeInvoke(m => m.SetupIris());
        }


        // Lens Detached Event
        private void LensDetached()
        {
            txtLensName.SafeInvoke(d => d.Text = "Lens Not Detected");
            gbFocus.SafeInvoke(d => d.Enabled = false);
            gbIris.SafeInvoke(d => d.Enabled = false);
        }


        // Add hover tooltips to controls
        void SetupToolTips()
        {
            toolTip.SetToolTip(btnSaveFocus, "Saves current focus to EEPROM");
            toolTip.SetToolTip(btnRestoreFocus, "Restores saved focus position");
            toolTip.SetToolTip(cbCalFocus, "Calibrates focus each time the serial port is connected");
            toolTip.SetToolTip(cbLensCheck, "Polls lens state periodically");
            toolTip.SetToolTip(btnFocusRefresh, "Updates form with current focus values");
            toolTip.SetToolTip(btnIrisRefresh, "Updates form with current aperature values");
        }

        // Connect
        // Handle Connect Button Click Event
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Repeats until PortOpen returns something other than -1. Answering No ends the
            // application, and answering Yes tries the same PORT again.
            while(true)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The attach/detach handler is subscribed before the port opens, so an attach
                // reported while opening already reaches LensAttachDetach. It is unsubscribed
                // first, so a retry does not subscribe it twice.
                myLens.LensPresenceChanged -= LensAttachDetach;
                myLens.LensPresenceChanged += LensAttachDetach;
                if(   myLens.PortOpen(PORT) != -1)
                    break;
                DialogResult dialogResult = MessageBox.Show("Initialize Port Failed",
                                                            " Retry?",
                                                            MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    Application.Exit();
                    return;
                }
                else if (dialogResult == DialogResult.Yes)
                    Cursor.Current = Cursors.Default;
            }

            btnDisconnect.Enabled = true;
            btnConnect.Enabled = false;
            btnReadLens.Enabled = true;
            btnController.Enabled = true;
            btnSend.Enabled = true;
            Cursor.Current = Cursors.Default;
            // Applies the saved heartbeat choice, which is bound to settings, to the newly opened
            // connection.
            myLens.LensHeartbeat(cbLensCheck.Checked);
        }


        // Disconnect
        // Handle Disconnect Button Click event
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // Unsubscribing first keeps presence events from re-enabling the focus or iris groups
            // while the port is closing.
            myLens.LensPresenceChanged -= LensAttachDetach;
            btnDisconnect.Enabled = false;
            btnReadLens.Enabled = false;
            btnConnect.Enabled = true;
            gbFocus.Enabled = false;
            gbIris.Enabled = false;
            btnController.Enabled = false;
            btnSend.Enabled = false;
            myLens.PortClose();
        }


        // Form Closing
        // Handle From Closing Event
        private void frmLensControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved here because both checkboxes write into
            // Properties.Settings.Default whenever they change.
            myLens.PortClose();
            Properties.Settings.Default.Save();
        }


        // Setup Focus
        // Update controls with current lens focus values
        // Called when focus calibration completes
        private void SetupFocus()
        {
            int focusInfinty = 0;
            int focusNear = 0;
            int focusCurrent = 0;

            Cursor.Current = Cursors.WaitCursor;
            // Three reads from the lens: far limit, near limit and current position. The slider is
            // then sized between near and far.
            focusInfinty = myLens.GetFocusFar();
            focusNear = myLens.GetFocusNear();
            focusCurrent = myLens.GetFocusCurrent();

            label1.Text = focusInfinty.ToString();

            // The slider range is widened to the current position because TrackBar throws when
            // Value lies outside Minimum..Maximum. Example: far 1000 and current 1005 give a
            // maximum of 1005.
            if (focusCurrent > focusInfinty)
                focusInfinty = focusCurrent;
            if (focusCurrent < focusNear)
                focusNear = focusCurrent;

            // Setup the focus controls
            label1.Text = focusInfinty.ToString();
            label4.Text = focusNear.ToString();
            trackFocus.Minimum = focusNear;
            trackFocus.Maximum = focusInfinty;
            trackFocus.Value = focusCurrent;
            FocusLastUpdateValue = focusCurrent;
            lblFocusValue.Text = trackFocus.Value.ToString();
            // Aims for about 20 tick marks. With near 0 and far 1000 the frequency is 50.
            trackFocus.TickFrequency = (focusInfinty - focusNear) / 20;
            gbFocus.Enabled = true;
            // The last sent value is reset and the stopwatch started, so the first scroll after
            // setup can send once more than 50 ms have passed.
            FocusRateLimiter.Start();
            Cursor.Current = Cursors.Default;
        } // SetupFocus


        // Setup Iris
        // Update controls with current lens aperture values
        private void SetupIris()
        {
            double min = 0;
            double max = 0;
            double current = 0;

            Cursor.Current = Cursors.WaitCursor;

            min = myLens.GetIrisMin();
            max = myLens.GetIrisMax();
            current = myLens.GetIrisCurrent();

            label14.Text = min.ToString();
            label11.Text = max.ToString();
            lblIrisValue.Text = current.ToString();
            
            // The TrackBar only holds integers, so iris values are stored in tenths. Example: min
            // 1.8, max 22 and current 5.6 give a range of 18..220 and a value of 56.
            trackIris.Minimum = (int)(min * 10);
            trackIris.Maximum = (int)(max * 10);
            trackIris.Value = (int)(current * 10);
            IrisLastUpdateValue = trackIris.Value;
            // With the example range 18..220 this gives (220-18)/20 = 10.
            trackIris.TickFrequency = (trackIris.Maximum - trackIris.Minimum) / 20;
            gbIris.Enabled = true;

            IrisRateLimiter.Start();
            Cursor.Current = Cursors.Default;

        } // SetupIris()


        // Combo Box Handler
        // Handle dropdown box selection changes
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing ports always closes the current connection first, and the new PORT is used
            // on the next Connect.
            btnDisconnect_Click(sender, e);
            PORT = comboBox1.SelectedItem.ToString();
        } // comboBox1_SelectedIndexChanged


        // Read Lens Handler
        // Handle read Lens button click event
        private void BtnReadLens_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The status string is shown exactly as returned. Refresh repaints it while the wait
            // cursor is still showing.
            textBox1.Text = myLens.GetLensStatus();
            textBox1.Refresh();
            Cursor.Current = Cursors.Default;
        } // btnReadLens_Click


        // Focus Near Handler
        // Handle Focus Near button click
        private void btnFocusNear_Click(object sender, EventArgs e)
        {
            // Moves one slider unit toward the near end. This bypasses the rate limiter and
            // FocusLastUpdateValue, so every click is sent.
            if (trackFocus.Value != trackFocus.Minimum)
            {
                trackFocus.Value--; // ok, since unlikely to hit these at the extremes
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
            }
        } // btnFocusNear_Click


        // Focus Far Handler
        // Handle Focus Far button click
        private void btnFocusFar_Click(object sender, EventArgs e)
        {
            if (trackFocus.Value != trackFocus.Maximum)
            {
                trackFocus.Value++; // ok, since unlikely to hit these at the extremes
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
            }
        } // btnFocusFar_Click


        // Iris Open Handler
        // Handle Iris Open button click event
        private void btnIrisOpen_Click(object sender, EventArgs e)
        {
            // Open lowers the stored tenths value. The shared MouseUp handler then sends the new
            // value and reads the actual iris back.
            if (trackIris.Value != trackIris.Minimum)
            {
                trackIris.Value--; // ok, since unlikely to hit these at the extremes
                trackIris_MouseUp(sender, null);
            }
        } // btnIrisOpen_Click


        // Iris Closed Handler
        // Handle Iris Close button click event
        private void btnIrisClose_Click(object sender, EventArgs e)
        {
            if (trackIris.Value != trackIris.Maximum)
            {
                trackIris.Value++; // ok, since unlikely to hit these at the extremes
                // Passing null is fine here, because trackIris_MouseUp never reads its event args.
                trackIris_MouseUp(sender, null);
            }
        } // btnIrisClose_Click


        // Controller Revision Handler
        // Handle Controller 
        private void btnController_Click(object sender, EventArgs e)
        {
            textBox1.Clear();
            textBox1.Text = myLens.GetVersion();
        } // btnController_Click


        // Send Button Handler
        // Handle Send button click.  Sends an command and returns result
        private void btnSend_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Sends the text box contents without change and shows whatever reply PortWrite
            // returns.
            textBox1.Text = myLens.PortWrite(txtSend.Text);
            Cursor.Current = Cursors.Default;
        } // BtSend_Click


        // Command Help Handler
        // Handle Command Help menu item click
        private void commandHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help text is whatever the controller returns for the "?" command.
            var helpForm = new frmHelp(myLens.PortWrite("?"));
            helpForm.Show();
        } // commandHelpToolStripMenuItem_Click


        // Refresh Port List 
        // Handle Refresh Port List button click event
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            update_combo();
        } // btnRefresh_Click


        // Update combo box with available com post numbers
        private void update_combo()
        {
            comboBox1.Items.Clear();
            // The port list is rebuilt from SerialPort.GetPortNames each time, so ports added or
            // removed since the last refresh show up.
            foreach (string port in SerialPort.GetPortNames())
                comboBox1.Items.Add(port);
            // Setting SelectedIndex raises the selection handler, which disconnects and sets PORT.
            // With no ports, PORT keeps its old value.
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            if (1 == comboBox1.Items.Count)
                PORT = comboBox1.SelectedItem.ToString();
        } // update_combo


        // Focus Track Bar Handler
        // Handle Focus track bar scroll event
        private void trackFocus_Scroll(object sender, EventArgs e)
        {
            // While dragging, a move is sent only when the value differs from the last one sent
            // and more than 50 ms have passed. Other positions are skipped until the mouse is
            // released.
            if (trackFocus.Value != FocusLastUpdateValue && FocusRateLimiter.ElapsedMilliseconds > 50)
            {
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
                FocusLastUpdateValue = trackFocus.Value;
                FocusRateLimiter.Restart();
            }
        } // trackFocus_Scroll


        // Iris Track Bar Hander
        // Handle Iris track bar scroll event
        private void trackIris_Scroll(object sender, EventArgs e)
        {
            if (trackIris.Value != IrisLastUpdateValue && IrisRateLimiter.ElapsedMilliseconds > 50)
            {
                // Converts tenths back to the lens unit (56 becomes 5.6). The label then shows the
                // value read back from the lens, not the slider value.
                myLens.SetIrisAbsolute((double)trackIris.Value / 10);
                lblIrisValue.Text = myLens.GetIrisCurrent().ToString();
                IrisLastUpdateValue = trackIris.Value;
                IrisRateLimiter.Restart();
            }
        } // trackIris_Scroll


        // Focus Mouse Up Handler
        // Handle Focus track bar mouse up event
        private void trackFocus_MouseUp(object sender, MouseEventArgs e)
        {
                // On release there is no rate limit, so the final position is always sent even if
                // the last scroll was throttled.
                if (trackFocus.Value != FocusLastUpdateValue ) // to avoid duplicate moves
            {
                lblFocusValue.Text = trackFocus.Value.ToString();
                myLens.SetFocusAbsolute(trackFocus.Value);
                FocusLastUpdateValue = trackFocus.Value;
            }
        }  // trackFocus_MouseUp



        // Iris Mouse Up Handler
        // Handle Iris track bar mouse up event
        private void trackIris_MouseUp(object sender, MouseEventArgs e)
        {
                // Also used by the iris step buttons. It sends only when the slider differs from
                // the last value sent.
                if (trackIris.Value != IrisLastUpdateValue ) // to avoid duplicate moves
            {
                myLens.SetIrisAbsolute((double)trackIris.Value / 10);
                lblIrisValue.Text = myLens.GetIrisCurrent().ToString();
                IrisLastUpdateValue = trackIris.Value;
            }
        } // trackIris_MouseUp


        // Load Lens Names
        // Load lens names from OEM supplied txt file into the camera controller
        private void loadLensNamesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ushort lineIndex;
            // Indexes of 256 and above are renumbered from 256 upward, in file order. Lower
            // indexes keep their own number.
            ushort customerLensCounter = 256;
            List<string> commandList = new List<string>();

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "txt file|*.txt|All|*.*";
            openFileDialog.Title = "Choose Lens List file";

            if (DialogResult.OK != openFileDialog.ShowDialog())
                return;

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Create command list
            foreach (string line in System.IO.File.ReadAllLines(openFileDialog.FileName))
            {
                // Each line is split at '=' into an index and a name. Lines whose text before '='
                // is not a ushort, or that have no '=', are skipped.
                string[] keyPair = line.Split('=');
                if (!ushort.TryParse(keyPair[0], out lineIndex) || keyPair.Length < 2) continue;

                // This check is needed as the lens only allows
                // custom lens file names to have a minimum index of 256.
                ushort customIndex = lineIndex >= 256 && lineIndex != 65535 ? customerLensCounter++ : lineIndex;
                
                //Check for any exception keycodes (Canon Name'or' OEM Name)
                var cleanName = keyPair[1].Substring(0, keyPair[1].Contains(" or ")
                    ? (keyPair[1].IndexOf(" or "))
                    : keyPair[1].Length);

                if (lineIndex != 65535)
                    commandList.Add("sl " + customIndex + " " + lineIndex + cleanName);
            }
            // This fixed entry always goes last, after all entries read from the file.
            commandList.Add("sl 0 0 Name Table Initialized");

            // The progress form gets the command list and the same myLens instance. Its Top is
            // half this form's height.
            var loadLensNamesForm = new frmLoadProgress(myLens, commandList)
            {
                Left = Left,
                Top = (Bottom - Top) / 2
            };

            loadLensNamesForm.ShowDialog();
            loadLensNamesForm.Dispose();
            openFileDialog.Dispose();

            Cursor.Current = System.Windows.Forms.Cursors.Default;

        } // loadLensNamesToolStripMenuItem_Click


        // Change Lens Heartbeat choice
        // Handle the Enable Lens Heartbeat chad box click
        private void cbLensCheck_CheckedChanged(object sender, EventArgs e)
        {
            myLens.LensHeartbeat(cbLensCheck.Checked);
            // The manual check button is shown only while periodic polling is off.
            btnLensCheck.Visible = !cbLensCheck.Checked;
        } // cbLensCheck_CheckedChanged


        // Check Lens Click
        // Handle Check Lens button click
        private void btnLensCheck_Click(object sender, EventArgs e)
        {
            // The result is discarded. The call is made only so that myLens can raise its presence
            // event, which LensAttachDetach then handles.
            myLens.LensPresent();
        } // btnLensCheck_Click


        // Refresh Focus Button 
        // Handle Focus Refresh button click
        private void btnFocusRefresh_Click(object sender, EventArgs e)
        {
            SetupFocus();
        } // btnFocusRefresh_Click


        // Refresh Iris Button 
        // Handle Iris Refresh button click
        private void btnIrisRefresh_Click(object sender, EventArgs e)
        {
            SetupIris();
        } // btnIrisRefresh_Click


        // Focus Calibration Change
        // Handles calibrate focus check box changed event
        private void btnCalFocus_CheckedChanged(object sender, EventArgs e)
        {
            // Only passes the checkbox state to myLens; no calibration runs here.
            myLens.FocusCalibrationOnConnect(cbCalFocus.Checked);
        } // btnCalFocus_CheckedChanged


        // Controller Test Button 
        // Handle Controller Test button click
        private void controllerTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // btnSend.Enabled is used as the sign that the port is open, because only connect
            // enables it and disconnect disables it.
            if (btnSend.Enabled && myLens.LensPresent())
            {
                var testForm = new frmControllerTest(myLens)
                {
                    Left = Left,
                    Top = (Bottom - Top) / 2
                };
                testForm.ShowDialog();
                testForm.Dispose();
            }
            else
                MessageBox.Show("Port must be open and lens connected to perform test.", "Can not perform Test.",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
        } // controllerTestToolStripMenuItem_Click


        // Save Focus Button
        // Handle Save Focus button click
        private void btnSaveFocus_Click(object sender, EventArgs e)
        {
            // Only issues the save command. The form's focus values are not changed.
            myLens.SaveFocusState();
        } // btnSaveFocus_Click


        // Restore Focus Button
        // Handle Restore Focus button click
        private void btnRestoreFocus_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // The restore runs on the lens, and the UI thread is blocked for four seconds so
            // SetupFocus reads the position after movement.
            myLens.RestoreFocusSatate();
            Thread.Sleep(4000); // Important: give time for focus to be dialed in
            SetupFocus();
            Cursor = Cursors.Default;
        } // btnRestoreFocus_Click


        #region WindowsForm Designer generated code

        // This code is required for the Windows Forms Designer.
        // Modifications with the designer may require re-implementation here.
        
        // Dispose
        protected override void Dispose( bool disposing )
        {
            // Components such as the tooltip are disposed only when Dispose is called explicitly,
            // not from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        // Initialize Components
        #region Initialize Components
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds and lays out the controls. Both sliders are wired to their Scroll and MouseUp
        /// handlers. Both checkboxes are bound two-way to Properties.Settings.Default, and the
        /// lens-check button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLensControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.trackFocus = new System.Windows.Forms.TrackBar();
            this.lblFocusValue = new System.Windows.Forms.Label();
            this.trackIris = new System.Windows.Forms.TrackBar();
            this.lblIrisValue = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbCalFocus = new System.Windows.Forms.CheckBox();
            this.btnLensCheck = new System.Windows.Forms.Button();
            this.cbLensCheck = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLensName = new System.Windows.Forms.TextBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.gbFocus = new System.Windows.Forms.GroupBox();
            this.btnRestoreFocus = new System.Windows.Forms.Button();
            this.btnSaveFocus = new System.Windows.Forms.Button();
            this.btnFocusRefresh = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnFocusNear = new System.Windows.Forms.Button();
            this.btnFocusFar = new System.Windows.Forms.Button();
            this.gbIris = new System.Windows.Forms.GroupBox();
            this.btnIrisRefresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnIrisOpen = new System.Windows.Forms.Button();
            this.btnIrisClose = new System.Windows.Forms.Button();
            this.gbLensData = new System.Windows.Forms.GroupBox();
            this.btnController = new System.Windows.Forms.Button();
            this.btnReadLens = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtSend = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.commandHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLensNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllerTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackFocus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackIris)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gbFocus.SuspendLayout();
            this.gbIris.SuspendLayout();
            this.gbLensData.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(348, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "0";
            // 
            // trackFocus
            // 
            this.trackFocus.LargeChange = 10;
            this.trackFocus.Location = new System.Drawing.Point(67, 60);
            this.trackFocus.Name = "trackFocus";
            this.trackFocus.Size = new System.Drawing.Size(275, 45);
            this.trackFocus.TabIndex = 11;
            this.trackFocus.Value = 1;
            this.trackFocus.Scroll += new System.EventHandler(this.trackFocus_Scroll);
            this.trackFocus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackFocus_MouseUp);
            // 
            // lblFocusValue
            // 
            this.lblFocusValue.AutoSize = true;
            this.lblFocusValue.Location = new System.Drawing.Point(362, 67);
            this.lblFocusValue.Name = "lblFocusValue";
            this.lblFocusValue.Size = new System.Drawing.Size(13, 13);
            this.lblFocusValue.TabIndex = 12;
            this.lblFocusValue.Text = "0";
            // 
            // trackIris
            // 
            this.trackIris.LargeChange = 10;
            this.trackIris.Location = new System.Drawing.Point(67, 63);
            this.trackIris.Name = "trackIris";
            this.trackIris.Size = new System.Drawing.Size(275, 45);
            this.trackIris.TabIndex = 13;
            this.trackIris.Scroll += new System.EventHandler(this.trackIris_Scroll);
            this.trackIris.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackIris_MouseUp);
            // 
            // lblIrisValue
            // 
            this.lblIrisValue.AutoSize = true;
            this.lblIrisValue.Location = new System.Drawing.Point(362, 70);
            this.lblIrisValue.Name = "lblIrisValue";
            this.lblIrisValue.Size = new System.Drawing.Size(13, 13);
            this.lblIrisValue.TabIndex = 20;
            this.lblIrisValue.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(351, 91);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(133, 72);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(0, 13);
            this.label12.TabIndex = 17;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(38, 95);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(13, 13);
            this.label14.TabIndex = 15;
            this.label14.Text = "0";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 63);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(28, 13);
            this.label15.TabIndex = 23;
            this.label15.Text = "IRIS";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 62);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(43, 13);
            this.label16.TabIndex = 24;
            this.label16.Text = "FOCUS";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbCalFocus);
            this.groupBox1.Controls.Add(this.btnLensCheck);
            this.groupBox1.Controls.Add(this.cbLensCheck);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtLensName);
            this.groupBox1.Controls.Add(this.btnRefresh);
            this.groupBox1.Controls.Add(this.btnConnect);
            this.groupBox1.Controls.Add(this.btnDisconnect);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Location = new System.Drawing.Point(8, 30);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(511, 108);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Comm Port";
            // 
            // cbCalFocus
            // 
            this.cbCalFocus.AutoSize = true;
            this.cbCalFocus.Checked = global::CanonController.Properties.Settings.Default.CalibrateFocus;
            this.cbCalFocus.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CanonController.Properties.Settings.Default, "CalibrateFocus", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbCalFocus.Location = new System.Drawing.Point(288, 63);
            this.cbCalFocus.Name = "cbCalFocus";
            this.cbCalFocus.Size = new System.Drawing.Size(99, 17);
            this.cbCalFocus.TabIndex = 34;
            this.cbCalFocus.Text = "Calibrate Focus";
            this.cbCalFocus.UseVisualStyleBackColor = true;
            this.cbCalFocus.CheckedChanged += new System.EventHandler(this.btnCalFocus_CheckedChanged);
            // 
            // btnLensCheck
            // 
            this.btnLensCheck.Location = new System.Drawing.Point(419, 62);
            this.btnLensCheck.Name = "btnLensCheck";
            this.btnLensCheck.Size = new System.Drawing.Size(75, 42);
            this.btnLensCheck.TabIndex = 35;
            this.btnLensCheck.Text = "Check Lens Presence";
            this.btnLensCheck.UseVisualStyleBackColor = true;
            this.btnLensCheck.Visible = false;
            this.btnLensCheck.Click += new System.EventHandler(this.btnLensCheck_Click);
            // 
            // cbLensCheck
            // 
            this.cbLensCheck.AutoSize = true;
            this.cbLensCheck.Checked = global::CanonController.Properties.Settings.Default.LensHeartbeat;
            this.cbLensCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLensCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CanonController.Properties.Settings.Default, "LensHeartbeat", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbLensCheck.Location = new System.Drawing.Point(288, 86);
            this.cbLensCheck.Name = "cbLensCheck";
            this.cbLensCheck.Size = new System.Drawing.Size(99, 17);
            this.cbLensCheck.TabIndex = 34;
            this.cbLensCheck.Text = "Lens Heartbeat";
            this.cbLensCheck.UseVisualStyleBackColor = true;
            this.cbLensCheck.CheckedChanged += new System.EventHandler(this.cbLensCheck_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 81);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "Lens Name:";
            // 
            // txtLensName
            // 
            this.txtLensName.Location = new System.Drawing.Point(91, 78);
            this.txtLensName.Name = "txtLensName";
            this.txtLensName.Size = new System.Drawing.Size(169, 20);
            this.txtLensName.TabIndex = 24;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(371, 29);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(109, 27);
            this.btnRefresh.TabIndex = 23;
            this.btnRefresh.Text = "Refresh Port List";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(18, 29);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(81, 27);
            this.btnConnect.TabIndex = 0;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(105, 29);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(81, 27);
            this.btnDisconnect.TabIndex = 4;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(191, 33);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(175, 21);
            this.comboBox1.TabIndex = 22;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // gbFocus
            // 
            this.gbFocus.Controls.Add(this.btnRestoreFocus);
            this.gbFocus.Controls.Add(this.btnSaveFocus);
            this.gbFocus.Controls.Add(this.btnFocusRefresh);
            this.gbFocus.Controls.Add(this.label18);
            this.gbFocus.Controls.Add(this.label17);
            this.gbFocus.Controls.Add(this.btnFocusNear);
            this.gbFocus.Controls.Add(this.btnFocusFar);
            this.gbFocus.Controls.Add(this.trackFocus);
            this.gbFocus.Controls.Add(this.lblFocusValue);
            this.gbFocus.Controls.Add(this.label16);
            this.gbFocus.Controls.Add(this.label1);
            this.gbFocus.Controls.Add(this.label4);
            this.gbFocus.Location = new System.Drawing.Point(8, 138);
            this.gbFocus.Margin = new System.Windows.Forms.Padding(2);
            this.gbFocus.Name = "gbFocus";
            this.gbFocus.Padding = new System.Windows.Forms.Padding(2);
            this.gbFocus.Size = new System.Drawing.Size(511, 135);
            this.gbFocus.TabIndex = 26;
            this.gbFocus.TabStop = false;
            this.gbFocus.Text = "Focus";
            // 
            // btnRestoreFocus
            // 
            this.btnRestoreFocus.Location = new System.Drawing.Point(405, 92);
            this.btnRestoreFocus.Name = "btnRestoreFocus";
            this.btnRestoreFocus.Size = new System.Drawing.Size(75, 23);
            this.btnRestoreFocus.TabIndex = 35;
            this.btnRestoreFocus.Text = "Restore Focus";
            this.btnRestoreFocus.UseVisualStyleBackColor = true;
            this.btnRestoreFocus.Click += new System.EventHandler(this.btnRestoreFocus_Click);
            // 
            // btnSaveFocus
            // 
            this.btnSaveFocus.Location = new System.Drawing.Point(405, 33);
            this.btnSaveFocus.Name = "btnSaveFocus";
            this.btnSaveFocus.Size = new System.Drawing.Size(75, 23);
            this.btnSaveFocus.TabIndex = 34;
            this.btnSaveFocus.Text = "Save Focus";
            this.btnSaveFocus.UseVisualStyleBackColor = true;
            this.btnSaveFocus.Click += new System.EventHandler(this.btnSaveFocus_Click);
            // 
            // btnFocusRefresh
            // 
            this.btnFocusRefresh.Location = new System.Drawing.Point(405, 62);
            this.btnFocusRefresh.Name = "btnFocusRefresh";
            this.btnFocusRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnFocusRefresh.TabIndex = 33;
            this.btnFocusRefresh.Text = "Refresh";
            this.btnFocusRefresh.UseVisualStyleBackColor = true;
            this.btnFocusRefresh.Click += new System.EventHandler(this.btnFocusRefresh_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(323, 29);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(37, 13);
            this.label18.TabIndex = 32;
            this.label18.Text = "Infinity";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(36, 29);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(30, 13);
            this.label17.TabIndex = 31;
            this.label17.Text = "Near";
            // 
            // btnFocusNear
            // 
            this.btnFocusNear.Location = new System.Drawing.Point(54, 62);
            this.btnFocusNear.Name = "btnFocusNear";
            this.btnFocusNear.Size = new System.Drawing.Size(15, 23);
            this.btnFocusNear.TabIndex = 30;
            this.btnFocusNear.Text = "-";
            this.btnFocusNear.UseVisualStyleBackColor = true;
            this.btnFocusNear.Click += new System.EventHandler(this.btnFocusNear_Click);
            // 
            // btnFocusFar
            // 
            this.btnFocusFar.Location = new System.Drawing.Point(341, 62);
            this.btnFocusFar.Name = "btnFocusFar";
            this.btnFocusFar.Size = new System.Drawing.Size(15, 23);
            this.btnFocusFar.TabIndex = 29;
            this.btnFocusFar.Text = "+";
            this.btnFocusFar.UseVisualStyleBackColor = true;
            this.btnFocusFar.Click += new System.EventHandler(this.btnFocusFar_Click);
            // 
            // gbIris
            // 
            this.gbIris.Controls.Add(this.btnIrisRefresh);
            this.gbIris.Controls.Add(this.label2);
            this.gbIris.Controls.Add(this.label3);
            this.gbIris.Controls.Add(this.btnIrisOpen);
            this.gbIris.Controls.Add(this.btnIrisClose);
            this.gbIris.Controls.Add(this.trackIris);
            this.gbIris.Controls.Add(this.label15);
            this.gbIris.Controls.Add(this.lblIrisValue);
            this.gbIris.Controls.Add(this.label14);
            this.gbIris.Controls.Add(this.label12);
            this.gbIris.Controls.Add(this.label11);
            this.gbIris.Location = new System.Drawing.Point(8, 274);
            this.gbIris.Margin = new System.Windows.Forms.Padding(2);
            this.gbIris.Name = "gbIris";
            this.gbIris.Padding = new System.Windows.Forms.Padding(2);
            this.gbIris.Size = new System.Drawing.Size(511, 132);
            this.gbIris.TabIndex = 27;
            this.gbIris.TabStop = false;
            this.gbIris.Text = "Iris";
            // 
            // btnIrisRefresh
            // 
            this.btnIrisRefresh.Location = new System.Drawing.Point(405, 62);
            this.btnIrisRefresh.Name = "btnIrisRefresh";
            this.btnIrisRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnIrisRefresh.TabIndex = 35;
            this.btnIrisRefresh.Text = "Refresh";
            this.btnIrisRefresh.UseVisualStyleBackColor = true;
            this.btnIrisRefresh.Click += new System.EventHandler(this.btnIrisRefresh_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(323, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Closed";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(36, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 33;
            this.label3.Text = "Open";
            // 
            // btnIrisOpen
            // 
            this.btnIrisOpen.Location = new System.Drawing.Point(54, 60);
            this.btnIrisOpen.Name = "btnIrisOpen";
            this.btnIrisOpen.Size = new System.Drawing.Size(15, 23);
            this.btnIrisOpen.TabIndex = 31;
            this.btnIrisOpen.Text = "-";
            this.btnIrisOpen.UseVisualStyleBackColor = true;
            this.btnIrisOpen.Click += new System.EventHandler(this.btnIrisOpen_Click);
            // 
            // btnIrisClose
            // 
            this.btnIrisClose.Location = new System.Drawing.Point(341, 60);
            this.btnIrisClose.Name = "btnIrisClose";
            this.btnIrisClose.Size = new System.Drawing.Size(15, 23);
            this.btnIrisClose.TabIndex = 30;
            this.btnIrisClose.Text = "+";
            this.btnIrisClose.UseVisualStyleBackColor = true;
            this.btnIrisClose.Click += new System.EventHandler(this.btnIrisClose_Click);
            // 
            // gbLensData
            // 
            this.gbLensData.Controls.Add(this.btnController);
            this.gbLensData.Controls.Add(this.btnReadLens);
            this.gbLensData.Controls.Add(this.textBox1);
            this.gbLensData.Location = new System.Drawing.Point(527, 31);
            this.gbLensData.Margin = new System.Windows.Forms.Padding(2);
            this.gbLensData.Name = "gbLensData";
            this.gbLensData.Padding = new System.Windows.Forms.Padding(2);
            this.gbLensData.Size = new System.Drawing.Size(403, 425);
            this.gbLensData.TabIndex = 28;
            this.gbLensData.TabStop = false;
            this.gbLensData.Text = "Lens Data";
            // 
            // btnController
            // 
            this.btnController.Location = new System.Drawing.Point(5, 382);
            this.btnController.Name = "btnController";
            this.btnController.Size = new System.Drawing.Size(107, 38);
            this.btnController.TabIndex = 7;
            this.btnController.Text = "Read Controller Rev";
            this.btnController.UseVisualStyleBackColor = true;
            this.btnController.Click += new System.EventHandler(this.btnController_Click);
            // 
            // btnReadLens
            // 
            this.btnReadLens.Location = new System.Drawing.Point(5, 349);
            this.btnReadLens.Name = "btnReadLens";
            this.btnReadLens.Size = new System.Drawing.Size(107, 27);
            this.btnReadLens.TabIndex = 6;
            this.btnReadLens.Text = "Read Lens Data";
            this.btnReadLens.UseVisualStyleBackColor = true;
            this.btnReadLens.Click += new System.EventHandler(this.BtnReadLens_Click);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(4, 23);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(395, 321);
            this.textBox1.TabIndex = 0;
            // 
            // txtSend
            // 
            this.txtSend.Location = new System.Drawing.Point(23, 465);
            this.txtSend.Name = "txtSend";
            this.txtSend.Size = new System.Drawing.Size(54, 20);
            this.txtSend.TabIndex = 29;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(83, 461);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(81, 27);
            this.btnSend.TabIndex = 30;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commandHelpToolStripMenuItem,
            this.memoryToolStripMenuItem,
            this.controllerTestToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(941, 24);
            this.menuStrip1.TabIndex = 31;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // commandHelpToolStripMenuItem
            // 
            this.commandHelpToolStripMenuItem.Name = "commandHelpToolStripMenuItem";
            this.commandHelpToolStripMenuItem.Size = new System.Drawing.Size(104, 20);
            this.commandHelpToolStripMenuItem.Text = "Command Help";
            this.commandHelpToolStripMenuItem.Click += new System.EventHandler(this.commandHelpToolStripMenuItem_Click);
            // 
            // memoryToolStripMenuItem
            // 
            this.memoryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadLensNamesToolStripMenuItem});
            this.memoryToolStripMenuItem.Name = "memoryToolStripMenuItem";
            this.memoryToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.memoryToolStripMenuItem.Text = "Memory";
            // 
            // loadLensNamesToolStripMenuItem
            // 
            this.loadLensNamesToolStripMenuItem.Name = "loadLensNamesToolStripMenuItem";
            this.loadLensNamesToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.loadLensNamesToolStripMenuItem.Text = "Load Lens Names";
            this.loadLensNamesToolStripMenuItem.Click += new System.EventHandler(this.loadLensNamesToolStripMenuItem_Click);
            // 
            // controllerTestToolStripMenuItem
            // 
            this.controllerTestToolStripMenuItem.Name = "controllerTestToolStripMenuItem";
            this.controllerTestToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.controllerTestToolStripMenuItem.Text = "Controller Test";
            this.controllerTestToolStripMenuItem.Click += new System.EventHandler(this.controllerTestToolStripMenuItem_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 443);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Command";
            // 
            // frmLensControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(941, 518);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtSend);
            this.Controls.Add(this.gbLensData);
            this.Controls.Add(this.gbIris);
            this.Controls.Add(this.gbFocus);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLensControl";
            this.Text = "belbetec Canon Lens Controller";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLensControl_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.trackFocus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackIris)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbFocus.ResumeLayout(false);
            this.gbFocus.PerformLayout();
            this.gbIris.ResumeLayout(false);
            this.gbIris.PerformLayout();
            this.gbLensData.ResumeLayout(false);
            this.gbLensData.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Initialize Components


        #endregion WindowsForm Designer generated code
    }
}
