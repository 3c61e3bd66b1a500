namespace CanonController
{
    partial class frmLensControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLensControl));
            this.lblFocusFar = new System.Windows.Forms.Label();
            this.lblFocusNear = new System.Windows.Forms.Label();
            this.trackFocus = new System.Windows.Forms.TrackBar();
            this.lblFocusValue = new System.Windows.Forms.Label();
            this.trackIris = new System.Windows.Forms.TrackBar();
            this.lblIrisValue = new System.Windows.Forms.Label();
            this.lbl_IrisMax = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lbl_IrisMin = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCLCversion = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnLensCheck = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLensName = new System.Windows.Forms.TextBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.gbFocus = new System.Windows.Forms.GroupBox();
            this.lblManFocus = new System.Windows.Forms.Label();
            this.btnRestoreFocus = new System.Windows.Forms.Button();
            this.btnSaveFocus = new System.Windows.Forms.Button();
            this.btnFocusRefresh = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnFocusNear = new System.Windows.Forms.Button();
            this.btnFocusFar = new System.Windows.Forms.Button();
            this.gbIris = new System.Windows.Forms.GroupBox();
            this.lbl_IrisInfo = new System.Windows.Forms.Label();
            this.cb_Incremental_Iris = new System.Windows.Forms.CheckBox();
            this.btnIrisRefresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnIrisOpen = new System.Windows.Forms.Button();
            this.btnIrisClose = new System.Windows.Forms.Button();
            this.gbLensData = new System.Windows.Forms.GroupBox();
            this.btnLogCOM = new System.Windows.Forms.Button();
            this.btnController = new System.Windows.Forms.Button();
            this.btnReadLens = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtSend = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.commandHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLensNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focusTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllerTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareLoaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbIrisIncrementalStep = new System.Windows.Forms.CheckBox();
            this.btnCheckFocusSwitch = new System.Windows.Forms.Button();
            this.cbStepperIris = new System.Windows.Forms.CheckBox();
            this.gbIrisStep = new System.Windows.Forms.GroupBox();
            this.lbl_IrisStepInfo = new System.Windows.Forms.Label();
            this.btnIrisRefreshStep = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnIrisOpenStep = new System.Windows.Forms.Button();
            this.btnIrisCloseStep = new System.Windows.Forms.Button();
            this.trackIrisStep = new System.Windows.Forms.TrackBar();
            this.label13 = new System.Windows.Forms.Label();
            this.lbl_IrisValueStep = new System.Windows.Forms.Label();
            this.lbl_IrisMinStep = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lbl_IrisMaxStep = new System.Windows.Forms.Label();
            this.rbCLC = new System.Windows.Forms.RadioButton();
            this.rbEFLC = new System.Windows.Forms.RadioButton();
            this.rbRFLC = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCalFocus = new System.Windows.Forms.CheckBox();
            this.cbLensCheck = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackFocus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackIris)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gbFocus.SuspendLayout();
            this.gbIris.SuspendLayout();
            this.gbLensData.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.gbIrisStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackIrisStep)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFocusFar
            // 
            this.lblFocusFar.AutoSize = true;
            this.lblFocusFar.Location = new System.Drawing.Point(348, 88);
            this.lblFocusFar.Name = "lblFocusFar";
            this.lblFocusFar.Size = new System.Drawing.Size(13, 13);
            this.lblFocusFar.TabIndex = 3;
            this.lblFocusFar.Text = "0";
            // 
            // lblFocusNear
            // 
            this.lblFocusNear.AutoSize = true;
            this.lblFocusNear.Location = new System.Drawing.Point(36, 92);
            this.lblFocusNear.Name = "lblFocusNear";
            this.lblFocusNear.Size = new System.Drawing.Size(13, 13);
            this.lblFocusNear.TabIndex = 8;
            this.lblFocusNear.Text = "0";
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
            this.trackIris.SmallChange = 125;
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
            // lbl_IrisMax
            // 
            this.lbl_IrisMax.AutoSize = true;
            this.lbl_IrisMax.Location = new System.Drawing.Point(351, 91);
            this.lbl_IrisMax.Name = "lbl_IrisMax";
            this.lbl_IrisMax.Size = new System.Drawing.Size(13, 13);
            this.lbl_IrisMax.TabIndex = 18;
            this.lbl_IrisMax.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(133, 72);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(0, 13);
            this.label12.TabIndex = 17;
            // 
            // lbl_IrisMin
            // 
            this.lbl_IrisMin.AutoSize = true;
            this.lbl_IrisMin.Location = new System.Drawing.Point(38, 95);
            this.lbl_IrisMin.Name = "lbl_IrisMin";
            this.lbl_IrisMin.Size = new System.Drawing.Size(13, 13);
            this.lbl_IrisMin.TabIndex = 15;
            this.lbl_IrisMin.Text = "0";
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
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbRFLC);
            this.groupBox1.Controls.Add(this.rbEFLC);
            this.groupBox1.Controls.Add(this.rbCLC);
            this.groupBox1.Controls.Add(this.lblCLCversion);
            this.groupBox1.Controls.Add(this.label7);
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
            this.groupBox1.Size = new System.Drawing.Size(511, 119);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Comm Port";
            // 
            // lblCLCversion
            // 
            this.lblCLCversion.AutoSize = true;
            this.lblCLCversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCLCversion.Location = new System.Drawing.Point(88, 72);
            this.lblCLCversion.Name = "lblCLCversion";
            this.lblCLCversion.Size = new System.Drawing.Size(0, 13);
            this.lblCLCversion.TabIndex = 37;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "CLC Rev:";
            // 
            // btnLensCheck
            // 
            this.btnLensCheck.Location = new System.Drawing.Point(419, 72);
            this.btnLensCheck.Name = "btnLensCheck";
            this.btnLensCheck.Size = new System.Drawing.Size(75, 42);
            this.btnLensCheck.TabIndex = 35;
            this.btnLensCheck.Text = "Check Lens Presence";
            this.btnLensCheck.UseVisualStyleBackColor = true;
            this.btnLensCheck.Visible = false;
            this.btnLensCheck.Click += new System.EventHandler(this.btnLensCheck_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "Lens Name:";
            // 
            // txtLensName
            // 
            this.txtLensName.Location = new System.Drawing.Point(91, 88);
            this.txtLensName.Name = "txtLensName";
            this.txtLensName.Size = new System.Drawing.Size(169, 20);
            this.txtLensName.TabIndex = 24;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(370, 18);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(109, 27);
            this.btnRefresh.TabIndex = 23;
            this.btnRefresh.Text = "Refresh Port List";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(17, 18);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(81, 27);
            this.btnConnect.TabIndex = 0;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(104, 18);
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
            this.comboBox1.Location = new System.Drawing.Point(190, 22);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(175, 21);
            this.comboBox1.TabIndex = 22;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // gbFocus
            // 
            this.gbFocus.Controls.Add(this.lblManFocus);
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
            this.gbFocus.Controls.Add(this.lblFocusFar);
            this.gbFocus.Controls.Add(this.lblFocusNear);
            this.gbFocus.Location = new System.Drawing.Point(8, 173);
            this.gbFocus.Margin = new System.Windows.Forms.Padding(2);
            this.gbFocus.Name = "gbFocus";
            this.gbFocus.Padding = new System.Windows.Forms.Padding(2);
            this.gbFocus.Size = new System.Drawing.Size(511, 135);
            this.gbFocus.TabIndex = 26;
            this.gbFocus.TabStop = false;
            this.gbFocus.Text = "Focus";
            // 
            // lblManFocus
            // 
            this.lblManFocus.AutoSize = true;
            this.lblManFocus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblManFocus.Location = new System.Drawing.Point(120, 26);
            this.lblManFocus.Name = "lblManFocus";
            this.lblManFocus.Size = new System.Drawing.Size(156, 16);
            this.lblManFocus.TabIndex = 36;
            this.lblManFocus.Text = "Lens in Manual Focus";
            this.lblManFocus.Visible = false;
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
            this.gbIris.Controls.Add(this.lbl_IrisInfo);
            this.gbIris.Controls.Add(this.cb_Incremental_Iris);
            this.gbIris.Controls.Add(this.btnIrisRefresh);
            this.gbIris.Controls.Add(this.label2);
            this.gbIris.Controls.Add(this.label3);
            this.gbIris.Controls.Add(this.btnIrisOpen);
            this.gbIris.Controls.Add(this.btnIrisClose);
            this.gbIris.Controls.Add(this.trackIris);
            this.gbIris.Controls.Add(this.label15);
            this.gbIris.Controls.Add(this.lblIrisValue);
            this.gbIris.Controls.Add(this.lbl_IrisMin);
            this.gbIris.Controls.Add(this.label12);
            this.gbIris.Controls.Add(this.lbl_IrisMax);
            this.gbIris.Location = new System.Drawing.Point(8, 309);
            this.gbIris.Margin = new System.Windows.Forms.Padding(2);
            this.gbIris.Name = "gbIris";
            this.gbIris.Padding = new System.Windows.Forms.Padding(2);
            this.gbIris.Size = new System.Drawing.Size(511, 132);
            this.gbIris.TabIndex = 27;
            this.gbIris.TabStop = false;
            this.gbIris.Text = "Iris";
            // 
            // lbl_IrisInfo
            // 
            this.lbl_IrisInfo.Location = new System.Drawing.Point(85, 23);
            this.lbl_IrisInfo.Name = "lbl_IrisInfo";
            this.lbl_IrisInfo.Size = new System.Drawing.Size(236, 23);
            this.lbl_IrisInfo.TabIndex = 37;
            this.lbl_IrisInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_Incremental_Iris
            // 
            this.cb_Incremental_Iris.AutoSize = true;
            this.cb_Incremental_Iris.Location = new System.Drawing.Point(395, 18);
            this.cb_Incremental_Iris.Name = "cb_Incremental_Iris";
            this.cb_Incremental_Iris.Size = new System.Drawing.Size(111, 17);
            this.cb_Incremental_Iris.TabIndex = 36;
            this.cb_Incremental_Iris.Text = "Move Incremental";
            this.toolTip.SetToolTip(this.cb_Incremental_Iris, "Makes an incremental move rather than absolute.\r\nThis may lead to slightly different iris opening when moving from the positive or negative direction.");
            this.cb_Incremental_Iris.UseVisualStyleBackColor = true;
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
            this.label2.Location = new System.Drawing.Point(327, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Closed";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(46, 28);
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
            this.btnIrisClose.Click += new System.EventHandler(this.IrisClose_Click);
            // 
            // gbLensData
            // 
            this.gbLensData.Controls.Add(this.btnLogCOM);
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
            // btnLogCOM
            // 
            this.btnLogCOM.Location = new System.Drawing.Point(323, 351);
            this.btnLogCOM.Name = "btnLogCOM";
            this.btnLogCOM.Size = new System.Drawing.Size(75, 23);
            this.btnLogCOM.TabIndex = 8;
            this.btnLogCOM.Text = "Enable Log";
            this.btnLogCOM.UseVisualStyleBackColor = true;
            this.btnLogCOM.Click += new System.EventHandler(this.btnLogCOM_Click);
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
            this.focusTestToolStripMenuItem,
            this.controllerTestToolStripMenuItem,
            this.firmwareLoaderToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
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
            // focusTestToolStripMenuItem
            // 
            this.focusTestToolStripMenuItem.Name = "focusTestToolStripMenuItem";
            this.focusTestToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.focusTestToolStripMenuItem.Text = "Focus Test";
            this.focusTestToolStripMenuItem.Click += new System.EventHandler(this.focusTestToolStripMenuItem_Click);
            // 
            // controllerTestToolStripMenuItem
            // 
            this.controllerTestToolStripMenuItem.Name = "controllerTestToolStripMenuItem";
            this.controllerTestToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.controllerTestToolStripMenuItem.Text = "Controller Test";
            this.controllerTestToolStripMenuItem.Click += new System.EventHandler(this.controllerTestToolStripMenuItem_Click);
            // 
            // firmwareLoaderToolStripMenuItem
            // 
            this.firmwareLoaderToolStripMenuItem.Name = "firmwareLoaderToolStripMenuItem";
            this.firmwareLoaderToolStripMenuItem.Size = new System.Drawing.Size(107, 20);
            this.firmwareLoaderToolStripMenuItem.Text = "Firmware Loader";
            this.firmwareLoaderToolStripMenuItem.ToolTipText = "Port must be disconnected";
            this.firmwareLoaderToolStripMenuItem.Click += new System.EventHandler(this.firmwareLoaderToolStripMenuItem_Click);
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
            // cbIrisIncrementalStep
            // 
            this.cbIrisIncrementalStep.AutoSize = true;
            this.cbIrisIncrementalStep.Location = new System.Drawing.Point(395, 18);
            this.cbIrisIncrementalStep.Name = "cbIrisIncrementalStep";
            this.cbIrisIncrementalStep.Size = new System.Drawing.Size(111, 17);
            this.cbIrisIncrementalStep.TabIndex = 36;
            this.cbIrisIncrementalStep.Text = "Move Incremental";
            this.toolTip.SetToolTip(this.cbIrisIncrementalStep, "Makes an incremental move rather than absolute.\r\nThis may lead to slightly different iris opening when moving from the positive or negative direction.");
            this.cbIrisIncrementalStep.UseVisualStyleBackColor = true;
            // 
            // btnCheckFocusSwitch
            // 
            this.btnCheckFocusSwitch.Location = new System.Drawing.Point(404, 154);
            this.btnCheckFocusSwitch.Name = "btnCheckFocusSwitch";
            this.btnCheckFocusSwitch.Size = new System.Drawing.Size(115, 23);
            this.btnCheckFocusSwitch.TabIndex = 34;
            this.btnCheckFocusSwitch.Text = "Check Focus Switch";
            this.btnCheckFocusSwitch.UseVisualStyleBackColor = true;
            this.btnCheckFocusSwitch.Visible = false;
            this.btnCheckFocusSwitch.Click += new System.EventHandler(this.btnCheckFocusSwitch_Click);
            // 
            // cbStepperIris
            // 
            this.cbStepperIris.AutoSize = true;
            this.cbStepperIris.Location = new System.Drawing.Point(403, 447);
            this.cbStepperIris.Name = "cbStepperIris";
            this.cbStepperIris.Size = new System.Drawing.Size(110, 17);
            this.cbStepperIris.TabIndex = 35;
            this.cbStepperIris.Text = "Move Iris in Steps";
            this.cbStepperIris.UseVisualStyleBackColor = true;
            this.cbStepperIris.CheckedChanged += new System.EventHandler(this.CbStepperIris_CheckedChanged);
            // 
            // gbIrisStep
            // 
            this.gbIrisStep.Controls.Add(this.lbl_IrisStepInfo);
            this.gbIrisStep.Controls.Add(this.cbIrisIncrementalStep);
            this.gbIrisStep.Controls.Add(this.btnIrisRefreshStep);
            this.gbIrisStep.Controls.Add(this.label9);
            this.gbIrisStep.Controls.Add(this.label10);
            this.gbIrisStep.Controls.Add(this.btnIrisOpenStep);
            this.gbIrisStep.Controls.Add(this.btnIrisCloseStep);
            this.gbIrisStep.Controls.Add(this.trackIrisStep);
            this.gbIrisStep.Controls.Add(this.label13);
            this.gbIrisStep.Controls.Add(this.lbl_IrisValueStep);
            this.gbIrisStep.Controls.Add(this.lbl_IrisMinStep);
            this.gbIrisStep.Controls.Add(this.label21);
            this.gbIrisStep.Controls.Add(this.lbl_IrisMaxStep);
            this.gbIrisStep.Location = new System.Drawing.Point(11, 531);
            this.gbIrisStep.Margin = new System.Windows.Forms.Padding(2);
            this.gbIrisStep.Name = "gbIrisStep";
            this.gbIrisStep.Padding = new System.Windows.Forms.Padding(2);
            this.gbIrisStep.Size = new System.Drawing.Size(511, 132);
            this.gbIrisStep.TabIndex = 38;
            this.gbIrisStep.TabStop = false;
            this.gbIrisStep.Text = "Iris";
            // 
            // lbl_IrisStepInfo
            // 
            this.lbl_IrisStepInfo.Location = new System.Drawing.Point(85, 23);
            this.lbl_IrisStepInfo.Name = "lbl_IrisStepInfo";
            this.lbl_IrisStepInfo.Size = new System.Drawing.Size(236, 23);
            this.lbl_IrisStepInfo.TabIndex = 37;
            this.lbl_IrisStepInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnIrisRefreshStep
            // 
            this.btnIrisRefreshStep.Location = new System.Drawing.Point(405, 62);
            this.btnIrisRefreshStep.Name = "btnIrisRefreshStep";
            this.btnIrisRefreshStep.Size = new System.Drawing.Size(75, 23);
            this.btnIrisRefreshStep.TabIndex = 35;
            this.btnIrisRefreshStep.Text = "Refresh";
            this.btnIrisRefreshStep.UseVisualStyleBackColor = true;
            this.btnIrisRefreshStep.Click += new System.EventHandler(this.btnIrisRefresh_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(327, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 34;
            this.label9.Text = "Closed";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(46, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 13);
            this.label10.TabIndex = 33;
            this.label10.Text = "Open";
            // 
            // btnIrisOpenStep
            // 
            this.btnIrisOpenStep.Location = new System.Drawing.Point(54, 60);
            this.btnIrisOpenStep.Name = "btnIrisOpenStep";
            this.btnIrisOpenStep.Size = new System.Drawing.Size(15, 23);
            this.btnIrisOpenStep.TabIndex = 31;
            this.btnIrisOpenStep.Text = "-";
            this.btnIrisOpenStep.UseVisualStyleBackColor = true;
            this.btnIrisOpenStep.Click += new System.EventHandler(this.btnIrisOpenStep_Click);
            // 
            // btnIrisCloseStep
            // 
            this.btnIrisCloseStep.Location = new System.Drawing.Point(341, 60);
            this.btnIrisCloseStep.Name = "btnIrisCloseStep";
            this.btnIrisCloseStep.Size = new System.Drawing.Size(15, 23);
            this.btnIrisCloseStep.TabIndex = 30;
            this.btnIrisCloseStep.Text = "+";
            this.btnIrisCloseStep.UseVisualStyleBackColor = true;
            this.btnIrisCloseStep.Click += new System.EventHandler(this.btnIrisCloseStep_Click);
            // 
            // trackIrisStep
            // 
            this.trackIrisStep.LargeChange = 2;
            this.trackIrisStep.Location = new System.Drawing.Point(67, 63);
            this.trackIrisStep.Name = "trackIrisStep";
            this.trackIrisStep.Size = new System.Drawing.Size(275, 45);
            this.trackIrisStep.TabIndex = 13;
            this.trackIrisStep.Scroll += new System.EventHandler(this.trackIrisStep_Scroll);
            this.trackIrisStep.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackIrisStep_MouseUp);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 63);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(28, 13);
            this.label13.TabIndex = 23;
            this.label13.Text = "IRIS";
            // 
            // lbl_IrisValueStep
            // 
            this.lbl_IrisValueStep.AutoSize = true;
            this.lbl_IrisValueStep.Location = new System.Drawing.Point(362, 70);
            this.lbl_IrisValueStep.Name = "lbl_IrisValueStep";
            this.lbl_IrisValueStep.Size = new System.Drawing.Size(13, 13);
            this.lbl_IrisValueStep.TabIndex = 20;
            this.lbl_IrisValueStep.Text = "0";
            // 
            // lbl_IrisMinStep
            // 
            this.lbl_IrisMinStep.AutoSize = true;
            this.lbl_IrisMinStep.Location = new System.Drawing.Point(38, 95);
            this.lbl_IrisMinStep.Name = "lbl_IrisMinStep";
            this.lbl_IrisMinStep.Size = new System.Drawing.Size(13, 13);
            this.lbl_IrisMinStep.TabIndex = 15;
            this.lbl_IrisMinStep.Text = "0";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(133, 72);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(0, 13);
            this.label21.TabIndex = 17;
            // 
            // lbl_IrisMaxStep
            // 
            this.lbl_IrisMaxStep.AutoSize = true;
            this.lbl_IrisMaxStep.Location = new System.Drawing.Point(351, 91);
            this.lbl_IrisMaxStep.Name = "lbl_IrisMaxStep";
            this.lbl_IrisMaxStep.Size = new System.Drawing.Size(13, 13);
            this.lbl_IrisMaxStep.TabIndex = 18;
            this.lbl_IrisMaxStep.Text = "0";
            // 
            // rbCLC
            // 
            this.rbCLC.AutoSize = true;
            this.rbCLC.Location = new System.Drawing.Point(93, 48);
            this.rbCLC.Name = "rbCLC";
            this.rbCLC.Size = new System.Drawing.Size(89, 17);
            this.rbCLC.TabIndex = 38;
            this.rbCLC.Text = "CLC (Original)";
            this.rbCLC.UseVisualStyleBackColor = true;
            // 
            // rbEFLC
            // 
            this.rbEFLC.AutoSize = true;
            this.rbEFLC.Location = new System.Drawing.Point(192, 48);
            this.rbEFLC.Name = "rbEFLC";
            this.rbEFLC.Size = new System.Drawing.Size(104, 17);
            this.rbEFLC.TabIndex = 39;
            this.rbEFLC.Text = "EF-LC (Updated)";
            this.rbEFLC.UseVisualStyleBackColor = true;
            // 
            // rbRFLC
            // 
            this.rbRFLC.AutoSize = true;
            this.rbRFLC.Location = new System.Drawing.Point(302, 48);
            this.rbRFLC.Name = "rbRFLC";
            this.rbRFLC.Size = new System.Drawing.Size(55, 17);
            this.rbRFLC.TabIndex = 40;
            this.rbRFLC.Text = "RF-LC";
            this.rbRFLC.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Controller Type:";
            // 
            // cbCalFocus
            // 
            this.cbCalFocus.AutoSize = true;
            this.cbCalFocus.Checked = global::CanonController.Properties.Settings.Default.CalibrateFocus;
            this.cbCalFocus.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CanonController.Properties.Settings.Default, "CalibrateFocus", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbCalFocus.Location = new System.Drawing.Point(288, 73);
            this.cbCalFocus.Name = "cbCalFocus";
            this.cbCalFocus.Size = new System.Drawing.Size(99, 17);
            this.cbCalFocus.TabIndex = 34;
            this.cbCalFocus.Text = "Calibrate Focus";
            this.cbCalFocus.UseVisualStyleBackColor = true;
            this.cbCalFocus.CheckedChanged += new System.EventHandler(this.btnCalFocus_CheckedChanged);
            // 
            // cbLensCheck
            // 
            this.cbLensCheck.AutoSize = true;
            this.cbLensCheck.Checked = global::CanonController.Properties.Settings.Default.LensHeartbeat;
            this.cbLensCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLensCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::CanonController.Properties.Settings.Default, "LensHeartbeat", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbLensCheck.Location = new System.Drawing.Point(288, 96);
            this.cbLensCheck.Name = "cbLensCheck";
            this.cbLensCheck.Size = new System.Drawing.Size(99, 17);
            this.cbLensCheck.TabIndex = 34;
            this.cbLensCheck.Text = "Lens Heartbeat";
            this.cbLensCheck.UseVisualStyleBackColor = true;
            this.cbLensCheck.CheckedChanged += new System.EventHandler(this.cbLensCheck_CheckedChanged);
            // 
            // frmLensControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(941, 674);
            this.Controls.Add(this.gbIrisStep);
            this.Controls.Add(this.cbStepperIris);
            this.Controls.Add(this.btnCheckFocusSwitch);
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
            this.Load += new System.EventHandler(this.frmLensControl_Load);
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
            this.gbIrisStep.ResumeLayout(false);
            this.gbIrisStep.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackIrisStep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFocusFar;
        private System.Windows.Forms.Label lblFocusNear;
        private System.Windows.Forms.TrackBar trackFocus;
        private System.Windows.Forms.Label lblFocusValue;
        private System.Windows.Forms.TrackBar trackIris;
        private System.Windows.Forms.Label lblIrisValue;
        private System.Windows.Forms.Label lbl_IrisMax;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lbl_IrisMin;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.GroupBox gbFocus;
        private System.Windows.Forms.GroupBox gbIris;
        private System.Windows.Forms.GroupBox gbLensData;
        private System.Windows.Forms.Button btnReadLens;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnFocusNear;
        private System.Windows.Forms.Button btnFocusFar;
        private System.Windows.Forms.Button btnIrisOpen;
        private System.Windows.Forms.Button btnIrisClose;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnController;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSend;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem commandHelpToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripMenuItem memoryToolStripMenuItem;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLensName;
        private System.Windows.Forms.ToolStripMenuItem loadLensNamesToolStripMenuItem;
        private System.Windows.Forms.CheckBox cbLensCheck;
        private System.Windows.Forms.Button btnLensCheck;
        private System.Windows.Forms.Button btnFocusRefresh;
        private System.Windows.Forms.Button btnIrisRefresh;
        private System.Windows.Forms.CheckBox cbCalFocus;
        private System.Windows.Forms.ToolStripMenuItem controllerTestToolStripMenuItem;
        private System.Windows.Forms.Button btnRestoreFocus;
        private System.Windows.Forms.Button btnSaveFocus;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnLogCOM;
        private System.Windows.Forms.CheckBox cb_Incremental_Iris;
        private System.Windows.Forms.Label lbl_IrisInfo;
        private System.Windows.Forms.ToolStripMenuItem focusTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firmwareLoaderToolStripMenuItem;
        private System.Windows.Forms.Label lblManFocus;
        private System.Windows.Forms.Button btnCheckFocusSwitch;
        private System.Windows.Forms.Label lblCLCversion;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbStepperIris;
        private System.Windows.Forms.GroupBox gbIrisStep;
        private System.Windows.Forms.Label lbl_IrisStepInfo;
        private System.Windows.Forms.CheckBox cbIrisIncrementalStep;
        private System.Windows.Forms.Button btnIrisRefreshStep;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnIrisOpenStep;
        private System.Windows.Forms.Button btnIrisCloseStep;
        private System.Windows.Forms.TrackBar trackIrisStep;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbl_IrisValueStep;
        private System.Windows.Forms.Label lbl_IrisMinStep;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lbl_IrisMaxStep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbRFLC;
        private System.Windows.Forms.RadioButton rbEFLC;
        private System.Windows.Forms.RadioButton rbCLC;
    }
}
