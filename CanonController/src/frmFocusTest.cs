/*
 * Runs a lens focus sweep from one form and plots the results. The constructor takes a lens object
 * from the caller, calibrates it and restores its iris. The setup controls stay disabled until the
 * camera connects through auto-baud. The Test handler moves the lens through the chosen steps,
 * waits for it to settle, and reads sharpness from the camera as two hexadecimal words. It gathers
 * up to three sweeps into an OxyPlot model, marking each sweep's peak with a stacked
 * TextAnnotationBottomLeft line. All of this runs on the UI thread, so DoEvents calls are the only
 * chance the form gets to repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.WindowsForms;

using System.Text.RegularExpressions;
using System.IO;

namespace CanonController
{
    public class frmFocusTest : Form
    {
        private elveTix.iSDKCL myCam = new elveTix.iSDKCL();
        /// <summary>
        /// Comes from the caller and is never closed here; closing the form only closes the camera
        /// port.
        /// </summary>
        private elveTix.iSDKLC myLens;
        /// <summary>
        /// Kept so that each CalibrateLens call can set the iris again.
        /// </summary>
        private double IrisSetting;
        /// <summary>
        /// A character class of every character that is invalid in a file name, escaped so that
        /// characters such as ']' or '\' don't end the class early.
        /// </summary>
        Regex IllegalChars = new Regex(string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars()))));

        //constructor
        public frmFocusTest(elveTix.iSDKLC lens, int currentFocus, double currentIris)
        {


            // Must run first, because the lines below use controls that it creates.
            InitializeComponent();
            myLens = lens;
            lblLensName.Text = myLens.GetLensName();
            IrisSetting = currentIris;
            // Must come before the next line: NumericUpDown's default Maximum is 100, and setting
            // Value above Maximum throws ArgumentOutOfRangeException. The focus position passed in
            // must therefore lie between 0 and GetFocusFar.
            CalibrateLens();
            // Start and end begin equal, so the test will refuse to run until the user changes one
            // of them.
            nudStartStep.Value = nudEndStep.Value = currentFocus;
        }

        /// <summary>
        /// Runs when the form opens and again before every test. It sends two port commands, shows
        /// the stepper range, caps both pickers at the far limit and sets the iris again.
        /// </summary>
        private void CalibrateLens()
        {
            myLens.PortWrite("la");
            myLens.PortWrite("ad");
            lblRange.Text = "Focus Stepper Range: " + myLens.GetFocusNear() + " - " + myLens.GetFocusFar();
            // Only the upper bound follows the lens; Minimum keeps its designer value of 0, not
            // GetFocusNear.
            nudStartStep.Maximum = nudEndStep.Maximum = myLens.GetFocusFar();

            myLens.SetIrisAbsolute(IrisSetting);

            // Blocks the UI thread for three seconds; the form does not repaint during this wait.
            System.Threading.Thread.Sleep(3000);
        }
        //connect camera button
        private void btnConnectCamera_Click(object sender, EventArgs e)
        {
            // If the connection fails, the setup group stays disabled and this button stays
            // enabled, so the user can try again.
            myCam.AutoBaudConnect();
            if (myCam.Connected)
            {
                gbFocusTestSetup.Enabled = true;
                btnConnectCamera.Enabled = false;
            }
        }
        //form closing
        private void frmFocusTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (myCam.Connected)
            {
                myCam.ClosePort();
            }

        }
        // Main code. Tests focus of lens
        private void btnTestFocus_Click(object sender, EventArgs e)
        {
            // Shared by all three sweep loops, which each reset it to 0.
            int stepCount;

            //check for valid values
            int StartNum = Convert.ToInt32(nudStartStep.Value);
            int EndNum = Convert.ToInt32(nudEndStep.Value);
            int StepNum = Convert.ToInt32((nudStepSize.Value));
            // Only the order is checked here; a zero step size is impossible because nudStepSize
            // has a minimum of 1.
            if (StartNum >= EndNum)
            {
                MessageBox.Show("Start step must be less than end.", "Invalid Values", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            lblTestWarning.Visible = true;
            CalibrateLens();
            //Calculate the number of steps
            double nSteps = Convert.ToInt32(Math.Floor((float)(EndNum - StartNum) / StepNum));

            // nSteps is floor((End-Start)/Step); for example, 100, 195 and 10 give floor(9.5) = 9.
            // Each loop takes nSteps+1 readings (100, 110 … 190), so the end step itself is
            // reached only when the range divides evenly by the step size.
            lblNumSteps.Text = nSteps.ToString();

            //Make the form pretty
            gbFocusTestSetup.Enabled = false;
            gbFocusTestStatus.Visible = true;
            tbStepNum.Text = "0";
            // Repaints the status group before the blocking loop starts; the disabled setup group
            // also stops Test from being clicked again while the loop runs.
            System.Windows.Forms.Application.DoEvents();

            //Forward Motion loop
            int CurrentStep = StartNum;
            long sharpness;
            int highWord;
            // Sized nSteps+1 because the loop runs from 0 to nSteps inclusive.
            long[] X = new long[Convert.ToInt32(nSteps) + 1];
            long[] Y = new long[Convert.ToInt32(nSteps) + 1];

            for (stepCount = 0; stepCount <= nSteps; stepCount++)
            {
                //set the steper position.
                myLens.SetFocusAbsolute(CurrentStep);
                // Only the first position gets an extra five seconds. Each point waits 1.5
                // seconds, so 10 points take about 6.5 + 9 × 1.5 = 20 seconds, plus the time for
                // the camera to reply.
                if (stepCount == 0)
                {
                    System.Threading.Thread.Sleep(5000);
                }
                System.Threading.Thread.Sleep(1500);

                //Read the sharpness value.
                int.TryParse(myCam.UniversalSend("r", "00", "B2", "0000", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out int lowWord);
                // Registers 0000 and 0001 hold the low and high 16 bits. A reply that is not
                // hexadecimal, such as the "?" of a time-out, reads as 0.
                int.TryParse(myCam.UniversalSend("r", "00", "B2", "0001", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out highWord);
                // For example, a low word of 0x0010 and a high word of 0x0002 give 16 + 131072 =
                // 131088.
                sharpness = lowWord + ((long)highWord << 16);

                //output the results
                tbStepNum.Text = stepCount.ToString();
                tbStepValue.Text = CurrentStep.ToString();
                tbSharpness.Text = sharpness.ToString();
                // Lets the new readings show before the next sleep blocks the UI thread.
                System.Windows.Forms.Application.DoEvents();
                X[stepCount] = CurrentStep;
                Y[stepCount] = sharpness;

                //take the next step next time.
                CurrentStep += StepNum;
            }

            // Plot the results
            var myPlot = new PlotModel();
            myPlot.Background = OxyColors.White;
            myPlot.Title = lblLensName.Text;
            myPlot.TitleFontSize = 20;
            myPlot.SubtitleFontSize = 16;
            // The custom format prints "f/" literally and drops a trailing zero, so 2.8 prints as
            // f/2.8 and 4.0 as f/4. "Lens Steps" shows the far limit that CalibrateLens set.
            myPlot.Subtitle = "Iris: " + IrisSetting.ToString("f/0.#") +
                " Lens Steps: " + nudEndStep.Maximum.ToString() +
                " Step Range: " + StartNum.ToString() + " - " + EndNum.ToString() +
                " Step Size: " + StepNum.ToString();

            myPlot.Axes.Add(new LinearAxis
            {
                MajorGridlineStyle = OxyPlot.LineStyle.Dot,
                Position = AxisPosition.Bottom,
                Title = "Step",
                TitleFontSize = 14,
                TitleFontWeight = OxyPlot.FontWeights.Bold
            });
            myPlot.Axes.Add(new LinearAxis { MajorGridlineStyle = OxyPlot.LineStyle.Dot, Position = AxisPosition.Left, Title = "Sharpness", TitleFontSize = 14, TitleFontWeight = OxyPlot.FontWeights.Bold });


            var series1 = new OxyPlot.Series.LineSeries { Title = "Forward Sharpness", Color = OxyPlot.OxyColors.Red };

            // Starts at 0 and uses a strict greater-than, so ties keep the earliest (lowest) step.
            // If every reading is 0, the annotation reports step 0.
            long maxVal = 0;
            long maxStep = 0;
            for (int i = 0; i <= nSteps; i++)
            {
                series1.Points.Add(new DataPoint(X[i], Y[i]));
                if (Y[i] > maxVal)
                {
                    maxVal = Y[i];
                    maxStep = X[i];
                }
            }
            // Uses the default position of 1, the bottom line of the plot area.
            myPlot.Annotations.Add(new TextAnnotationBottomLeft { Text = "Max Forward Focus: " + maxStep.ToString() + " steps", FontSize = 16, TextColor = OxyPlot.OxyColors.Black });
            myPlot.Series.Add(series1);

            //
            //Reverse Direction
            //
            if (cbReverseDir.Checked)
            {
                // Walks down from EndNum by StepNum for the same number of points. With 100, 195
                // and 10 it visits 195, 185 … 105, which are not the same positions as the forward
                // sweep.
                lblReverse.Visible = true;
                tbStepNum.Text = "0";
                System.Windows.Forms.Application.DoEvents();
                CurrentStep = EndNum;
                long[] X2 = new long[Convert.ToInt32(nSteps) + 1];
                long[] Y2 = new long[Convert.ToInt32(nSteps) + 1];
                for (stepCount = 0; stepCount <= nSteps; stepCount++)
                {
                    //set the steper position.
                    myLens.SetFocusAbsolute(CurrentStep);
                    if (stepCount == 0)
                    {
                        System.Threading.Thread.Sleep(5000);
                    }
                    System.Threading.Thread.Sleep(1500);

                    //Read the sharpness value.
                    int.TryParse(myCam.UniversalSend("r", "00", "B2", "0000", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out int lowWord);
                    int.TryParse(myCam.UniversalSend("r", "00", "B2", "0001", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out highWord);
                    sharpness = lowWord + ((long)highWord << 16);

                    //output the results
                    tbStepNum.Text = stepCount.ToString();
                    tbStepValue.Text = CurrentStep.ToString();
                    tbSharpness.Text = sharpness.ToString();
                    System.Windows.Forms.Application.DoEvents();
                    X2[stepCount] = CurrentStep;
                    Y2[stepCount] = sharpness;

                    //take the next step next time.
                    CurrentStep -= StepNum;
                }
                var series2 = new OxyPlot.Series.LineSeries { Title = "Reverse Sharpness", Color = OxyPlot.OxyColors.Blue };

                // Same peak rule as the forward sweep: the first strictly greater value wins,
                // starting from 0.
                long maxVal2 = 0;
                long maxStep2 = 0;
                for (int i = 0; i <= nSteps; i++)
                {
                    series2.Points.Add(new DataPoint(X2[i], Y2[i]));
                    if (Y2[i] > maxVal2)
                    {
                        maxVal2 = Y2[i];
                        maxStep2 = X2[i];
                    }
                }
                // Position 2 stacks this line one font height above the forward result.
                myPlot.Annotations.Add(new TextAnnotationBottomLeft { Text = "Max Reverse Focus: " + maxStep2.ToString() + " steps", FontSize = 16, position = 2, TextColor = OxyPlot.OxyColors.Black });
                myPlot.Series.Add(series2);

                lblReverse.Visible = false;
            }

            //
            //Lrg Move/Sml move
            //


            if (cbLargeSmallMove.Checked)
            {
                lblLrgSml.Visible = true;
                tbStepNum.Text = "0";
                System.Windows.Forms.Application.DoEvents();
                CurrentStep = StartNum;
                // Reusing X and Y is fine here because the forward values have already been copied
                // into series1 as DataPoints.
                X = new long[Convert.ToInt32(nSteps) + 1];
                Y = new long[Convert.ToInt32(nSteps) + 1];
                for (stepCount = 0; stepCount <= nSteps; stepCount++)
                {
                    //set the steper position by going past it then back to current step.
                    myLens.SetFocusAbsolute(CurrentStep + 15);
                    // The lens moves 15 steps past the target, pauses, then comes back, so every
                    // reading approaches from above; for target 100 it goes to 115 and then back
                    // to 100.
                    System.Threading.Thread.Sleep(250);
                    myLens.SetFocusAbsolute(CurrentStep);

                    if (stepCount == 0)
                    {
                        System.Threading.Thread.Sleep(5000);
                    }
                    System.Threading.Thread.Sleep(1500);

                    //Read the sharpness value.
                    int.TryParse(myCam.UniversalSend("r", "00", "B2", "0000", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out int lowWord);
                    int.TryParse(myCam.UniversalSend("r", "00", "B2", "0001", myCam.timeoutDefault), System.Globalization.NumberStyles.HexNumber, null, out highWord);
                    sharpness = lowWord + ((long)highWord << 16);

                    //output the results
                    tbStepNum.Text = stepCount.ToString();
                    tbStepValue.Text = CurrentStep.ToString();
                    tbSharpness.Text = sharpness.ToString();
                    System.Windows.Forms.Application.DoEvents();
                    X[stepCount] = CurrentStep;
                    Y[stepCount] = sharpness;

                    //take the next step next time.
                    CurrentStep += StepNum;
                }
                var series3 = new OxyPlot.Series.LineSeries { Title = "Lrg/Sml Move Sharpness", Color = OxyPlot.OxyColors.Green };

                // Same peak rule as the forward sweep: the first strictly greater value wins,
                // starting from 0.
                long maxVal3 = 0;
                long maxStep3 = 0;
                for (int i = 0; i <= nSteps; i++)
                {
                    series3.Points.Add(new DataPoint(X[i], Y[i]));
                    if (Y[i] > maxVal3)
                    {
                        maxVal3 = Y[i];
                        maxStep3 = X[i];
                    }
                }
                // Position 3 puts this line above the forward and reverse results.
                myPlot.Annotations.Add(new TextAnnotationBottomLeft { Text = "Max Lrg/Sml Move Focus: " + maxStep3.ToString() + " steps", FontSize = 16, position = 3, TextColor = OxyPlot.OxyColors.Black });
                myPlot.Series.Add(series3);

                lblLrgSml.Visible = false;
            }

            //finish the plot
            myPlot.Legends.Add(new OxyPlot.Legends.Legend()
            {
                LegendBackground = OxyColors.White,
                LegendBorder = OxyColors.Black,
                LegendPlacement = OxyPlot.Legends.LegendPlacement.Inside,
                LegendPosition = OxyPlot.Legends.LegendPosition.LeftTop,
                LegendFontSize = 14
            });
            // For example, a lens named "A/B" with 100, 195 and 10 becomes
            // "A-B_100-195_Step-10.png" once the next line replaces the invalid characters.
            string filename = lblLensName.Text + "_" + StartNum.ToString() + "-" + EndNum.ToString() + "_Step-" + StepNum.ToString() + ".png";
            filename = IllegalChars.Replace(filename, "-");
            // Receives the finished model together with the cleaned file name.
            Plot plot = new Plot(myPlot, filename);

            plot.Show();

            // The camera stays connected, so another test can run right away.
            gbFocusTestSetup.Enabled = true;
            lblTestWarning.Visible = false;
        }
        /// <summary>
        /// The designer container; it owns toolTip1.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Frees only the designer components; the camera port is closed in FormClosing instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.GroupBox gbFocusTestSetup;
        private System.Windows.Forms.Button btnTestFocus;
        private System.Windows.Forms.NumericUpDown nudEndStep;
        private System.Windows.Forms.NumericUpDown nudStepSize;
        private System.Windows.Forms.NumericUpDown nudStartStep;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbFocusTestStatus;
        private System.Windows.Forms.TextBox tbStepNum;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbSharpness;
        private System.Windows.Forms.TextBox tbStepValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblTestWarning;
        private System.Windows.Forms.Button btnConnectCamera;
        private System.Windows.Forms.Label lblLensName;
        private System.Windows.Forms.Label lblNumSteps;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cbLargeSmallMove;
        private ToolTip toolTip1;
        private CheckBox cbReverseDir;
        private Label lblReverse;
        private Label lblLrgSml;
        /// <summary>
        /// Designer layout. The setup group starts disabled and the status group and warning start
        /// hidden. Step size runs from 1 to 1000 with a default of 10. Start and end have no
        /// Maximum set here, because CalibrateLens sets it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFocusTest));
            this.label1 = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.gbFocusTestSetup = new System.Windows.Forms.GroupBox();
            this.btnTestFocus = new System.Windows.Forms.Button();
            this.nudEndStep = new System.Windows.Forms.NumericUpDown();
            this.nudStepSize = new System.Windows.Forms.NumericUpDown();
            this.nudStartStep = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gbFocusTestStatus = new System.Windows.Forms.GroupBox();
            this.lblNumSteps = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbStepNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbSharpness = new System.Windows.Forms.TextBox();
            this.tbStepValue = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTestWarning = new System.Windows.Forms.Label();
            this.btnConnectCamera = new System.Windows.Forms.Button();
            this.lblLensName = new System.Windows.Forms.Label();
            this.cbReverseDir = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbLargeSmallMove = new System.Windows.Forms.CheckBox();
            this.lblReverse = new System.Windows.Forms.Label();
            this.lblLrgSml = new System.Windows.Forms.Label();
            this.gbFocusTestSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStepSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartStep)).BeginInit();
            this.gbFocusTestStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(605, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Camera must support reading the sharpness value for this test to function.";
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRange.Location = new System.Drawing.Point(12, 127);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(146, 16);
            this.lblRange.TabIndex = 1;
            this.lblRange.Text = "Focus Stepper Range: ";
            // 
            // gbFocusTestSetup
            // 
            this.gbFocusTestSetup.Controls.Add(this.cbLargeSmallMove);
            this.gbFocusTestSetup.Controls.Add(this.cbReverseDir);
            this.gbFocusTestSetup.Controls.Add(this.btnTestFocus);
            this.gbFocusTestSetup.Controls.Add(this.nudEndStep);
            this.gbFocusTestSetup.Controls.Add(this.nudStepSize);
            this.gbFocusTestSetup.Controls.Add(this.nudStartStep);
            this.gbFocusTestSetup.Controls.Add(this.label4);
            this.gbFocusTestSetup.Controls.Add(this.label3);
            this.gbFocusTestSetup.Controls.Add(this.label2);
            this.gbFocusTestSetup.Enabled = false;
            this.gbFocusTestSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFocusTestSetup.Location = new System.Drawing.Point(7, 156);
            this.gbFocusTestSetup.Name = "gbFocusTestSetup";
            this.gbFocusTestSetup.Size = new System.Drawing.Size(199, 149);
            this.gbFocusTestSetup.TabIndex = 2;
            this.gbFocusTestSetup.TabStop = false;
            // 
            // btnTestFocus
            // 
            this.btnTestFocus.Location = new System.Drawing.Point(126, 116);
            this.btnTestFocus.Name = "btnTestFocus";
            this.btnTestFocus.Size = new System.Drawing.Size(60, 23);
            this.btnTestFocus.TabIndex = 6;
            this.btnTestFocus.Text = "Test";
            this.btnTestFocus.UseVisualStyleBackColor = true;
            this.btnTestFocus.Click += new System.EventHandler(this.btnTestFocus_Click);
            // 
            // nudEndStep
            // 
            this.nudEndStep.Location = new System.Drawing.Point(101, 50);
            this.nudEndStep.Name = "nudEndStep";
            this.nudEndStep.Size = new System.Drawing.Size(85, 22);
            this.nudEndStep.TabIndex = 5;
            this.nudEndStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudEndStep.ThousandsSeparator = true;
            // 
            // nudStepSize
            // 
            this.nudStepSize.Location = new System.Drawing.Point(101, 78);
            this.nudStepSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudStepSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStepSize.Name = "nudStepSize";
            this.nudStepSize.Size = new System.Drawing.Size(85, 22);
            this.nudStepSize.TabIndex = 4;
            this.nudStepSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStepSize.ThousandsSeparator = true;
            this.nudStepSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // nudStartStep
            // 
            this.nudStartStep.Location = new System.Drawing.Point(101, 22);
            this.nudStartStep.Name = "nudStartStep";
            this.nudStartStep.Size = new System.Drawing.Size(85, 22);
            this.nudStartStep.TabIndex = 3;
            this.nudStartStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartStep.ThousandsSeparator = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Step Size:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "Ending Step:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Starting Step:";
            // 
            // gbFocusTestStatus
            // 
            this.gbFocusTestStatus.Controls.Add(this.lblLrgSml);
            this.gbFocusTestStatus.Controls.Add(this.lblReverse);
            this.gbFocusTestStatus.Controls.Add(this.lblNumSteps);
            this.gbFocusTestStatus.Controls.Add(this.label8);
            this.gbFocusTestStatus.Controls.Add(this.tbStepNum);
            this.gbFocusTestStatus.Controls.Add(this.label7);
            this.gbFocusTestStatus.Controls.Add(this.tbSharpness);
            this.gbFocusTestStatus.Controls.Add(this.tbStepValue);
            this.gbFocusTestStatus.Controls.Add(this.label6);
            this.gbFocusTestStatus.Controls.Add(this.label5);
            this.gbFocusTestStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFocusTestStatus.Location = new System.Drawing.Point(213, 156);
            this.gbFocusTestStatus.Name = "gbFocusTestStatus";
            this.gbFocusTestStatus.Size = new System.Drawing.Size(243, 149);
            this.gbFocusTestStatus.TabIndex = 3;
            this.gbFocusTestStatus.TabStop = false;
            this.gbFocusTestStatus.Text = "Testing Status";
            this.gbFocusTestStatus.Visible = false;
            // 
            // lblNumSteps
            // 
            this.lblNumSteps.AutoSize = true;
            this.lblNumSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumSteps.Location = new System.Drawing.Point(175, 119);
            this.lblNumSteps.Name = "lblNumSteps";
            this.lblNumSteps.Size = new System.Drawing.Size(16, 16);
            this.lblNumSteps.TabIndex = 7;
            this.lblNumSteps.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(150, 119);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "of";
            // 
            // tbStepNum
            // 
            this.tbStepNum.Location = new System.Drawing.Point(107, 116);
            this.tbStepNum.Name = "tbStepNum";
            this.tbStepNum.Size = new System.Drawing.Size(37, 22);
            this.tbStepNum.TabIndex = 5;
            this.tbStepNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(62, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 16);
            this.label7.TabIndex = 4;
            this.label7.Text = "Step:";
            // 
            // tbSharpness
            // 
            this.tbSharpness.Location = new System.Drawing.Point(131, 53);
            this.tbSharpness.Name = "tbSharpness";
            this.tbSharpness.Size = new System.Drawing.Size(97, 22);
            this.tbSharpness.TabIndex = 3;
            this.tbSharpness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbStepValue
            // 
            this.tbStepValue.Location = new System.Drawing.Point(131, 25);
            this.tbStepValue.Name = "tbStepValue";
            this.tbStepValue.Size = new System.Drawing.Size(97, 22);
            this.tbStepValue.TabIndex = 2;
            this.tbStepValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(52, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 16);
            this.label6.TabIndex = 1;
            this.label6.Text = "Sharpness:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(122, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Current Step Value:";
            // 
            // lblTestWarning
            // 
            this.lblTestWarning.AutoSize = true;
            this.lblTestWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestWarning.ForeColor = System.Drawing.Color.Red;
            this.lblTestWarning.Location = new System.Drawing.Point(7, 321);
            this.lblTestWarning.Name = "lblTestWarning";
            this.lblTestWarning.Size = new System.Drawing.Size(496, 20);
            this.lblTestWarning.TabIndex = 4;
            this.lblTestWarning.Text = "Do not disturb camera during test as it can affect sharpness.";
            this.lblTestWarning.Visible = false;
            // 
            // btnConnectCamera
            // 
            this.btnConnectCamera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnectCamera.Location = new System.Drawing.Point(12, 37);
            this.btnConnectCamera.Name = "btnConnectCamera";
            this.btnConnectCamera.Size = new System.Drawing.Size(108, 49);
            this.btnConnectCamera.TabIndex = 5;
            this.btnConnectCamera.Text = "Connect Camera Serial";
            this.btnConnectCamera.UseVisualStyleBackColor = true;
            this.btnConnectCamera.Click += new System.EventHandler(this.btnConnectCamera_Click);
            // 
            // lblLensName
            // 
            this.lblLensName.AutoSize = true;
            this.lblLensName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLensName.Location = new System.Drawing.Point(12, 98);
            this.lblLensName.Name = "lblLensName";
            this.lblLensName.Size = new System.Drawing.Size(82, 16);
            this.lblLensName.TabIndex = 6;
            this.lblLensName.Text = "LensName";
            // 
            // cbReverseDir
            // 
            this.cbReverseDir.AutoSize = true;
            this.cbReverseDir.Location = new System.Drawing.Point(10, 99);
            this.cbReverseDir.Name = "cbReverseDir";
            this.cbReverseDir.Size = new System.Drawing.Size(79, 20);
            this.cbReverseDir.TabIndex = 7;
            this.cbReverseDir.Text = "Reverse";
            this.toolTip1.SetToolTip(this.cbReverseDir, "Runs test in both directions");
            this.cbReverseDir.UseVisualStyleBackColor = true;
            // 
            // cbLargeSmallMove
            // 
            this.cbLargeSmallMove.AutoSize = true;
            this.cbLargeSmallMove.Location = new System.Drawing.Point(10, 119);
            this.cbLargeSmallMove.Name = "cbLargeSmallMove";
            this.cbLargeSmallMove.Size = new System.Drawing.Size(110, 20);
            this.cbLargeSmallMove.TabIndex = 8;
            this.cbLargeSmallMove.Text = "Lrg/Sml Move";
            this.toolTip1.SetToolTip(this.cbLargeSmallMove, "Makes a large forward movement then moves back to position");
            this.cbLargeSmallMove.UseVisualStyleBackColor = true;
            // 
            // lblReverse
            // 
            this.lblReverse.AutoSize = true;
            this.lblReverse.ForeColor = System.Drawing.Color.Red;
            this.lblReverse.Location = new System.Drawing.Point(6, 119);
            this.lblReverse.Name = "lblReverse";
            this.lblReverse.Size = new System.Drawing.Size(60, 16);
            this.lblReverse.TabIndex = 8;
            this.lblReverse.Text = "Reverse";
            this.lblReverse.Visible = false;
            // 
            // lblLrgSml
            // 
            this.lblLrgSml.AutoSize = true;
            this.lblLrgSml.ForeColor = System.Drawing.Color.Red;
            this.lblLrgSml.Location = new System.Drawing.Point(6, 119);
            this.lblLrgSml.Name = "lblLrgSml";
            this.lblLrgSml.Size = new System.Drawing.Size(54, 16);
            this.lblLrgSml.TabIndex = 9;
            this.lblLrgSml.Text = "Lrg/Sml";
            this.lblLrgSml.Visible = false;
            // 
            // frmFocusTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 354);
            this.Controls.Add(this.lblLensName);
            this.Controls.Add(this.btnConnectCamera);
            this.Controls.Add(this.lblTestWarning);
            this.Controls.Add(this.gbFocusTestStatus);
            this.Controls.Add(this.gbFocusTestSetup);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmFocusTest";
            this.Text = "Focus Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFocusTest_FormClosing);
            this.gbFocusTestSetup.ResumeLayout(false);
            this.gbFocusTestSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStepSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartStep)).EndInit();
            this.gbFocusTestStatus.ResumeLayout(false);
            this.gbFocusTestStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    //Puts the text on the bottom left of the plot.
    public class TextAnnotationBottomLeft : Annotation
    {
        /// <summary>
        /// The line number counted up from the bottom of the plot area: 1 for forward, 2 for
        /// reverse, 3 for the overshoot sweep.
        /// </summary>
        public int position = 1;
        public string Text { get; set; }

        /// <summary>
        /// Draws at x = PlotArea.Left + 5 and y = Bottom − FontSize × position − 5. For example,
        /// Bottom 400 with position 2 gives 400 − 32 − 5 = 363.
        /// </summary>
        public override void Render(IRenderContext rc)
        {
            base.Render(rc);
            // Forced to 16 on every render, whatever value was set at construction, so the lines
            // always sit 16 pixels apart.
            this.FontSize = 16;
            rc.DrawText(
                new ScreenPoint(
                        this.PlotModel.PlotArea.Left + 5,
                        this.PlotModel.PlotArea.Bottom - this.FontSize * position - 5),
                        this.Text,
                        this.TextColor,
                        this.Font,
                        this.FontSize,
                        this.FontWeight);
        }
    }
}
