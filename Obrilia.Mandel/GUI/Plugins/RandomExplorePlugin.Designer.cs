namespace Obrilia.Mandel.GUI.Plugins {
    partial class RandomExplorePlugin {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RandomExplorePlugin));
            this.label1 = new System.Windows.Forms.Label();
            this.cboStopMode = new System.Windows.Forms.ComboBox();
            this.lblStopMode = new System.Windows.Forms.Label();
            this.btnGo = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errProv_NumberZero = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblTarget_ZoomFactorHeading = new System.Windows.Forms.Label();
            this.tbxTarget_NumberImages = new Obrilia.Basics.Controls.NumericTextBox();
            this.lblTarget_NumberImages = new System.Windows.Forms.Label();
            this.tbxTarget_Magn = new Obrilia.Basics.Controls.NumericTextBox();
            this.lblTarget_Magn = new System.Windows.Forms.Label();
            this.lblTarget_ZoomEachTimeValue = new System.Windows.Forms.Label();
            this.dteBench_Stop = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxBench_ImageCount = new Obrilia.Basics.Controls.NumericTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudBench_ZoomFactor = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkTime_CancelAtStop = new System.Windows.Forms.CheckBox();
            this.lblTime_CancelAtStop = new System.Windows.Forms.Label();
            this.dteTime_Stop = new System.Windows.Forms.DateTimePicker();
            this.lblTime_Stop = new System.Windows.Forms.Label();
            this.lblTime_Magn = new System.Windows.Forms.Label();
            this.nudTime_Magn = new System.Windows.Forms.NumericUpDown();
            this.lblNumber_FinalMagn = new System.Windows.Forms.Label();
            this.tbxNumber_ImageCount = new Obrilia.Basics.Controls.NumericTextBox();
            this.lblNumber_ImageCount = new System.Windows.Forms.Label();
            this.lblNumber_Magn = new System.Windows.Forms.Label();
            this.nudNumber_ZoomFactor = new System.Windows.Forms.NumericUpDown();
            this.lblNumber_FinalMagnValue = new System.Windows.Forms.Label();
            this.dteAuto_Stop = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.ntbxAuto_YRes = new Obrilia.Basics.Controls.NumericTextBox();
            this.ntbxAuto_Magn = new Obrilia.Basics.Controls.NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ntbxAuto_XRes = new Obrilia.Basics.Controls.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gpbxCurrentlyDrawing = new System.Windows.Forms.GroupBox();
            this.lblRunning_DrawnSoFarValue = new System.Windows.Forms.Label();
            this.lblRunning_DrawnSoFarHeading = new System.Windows.Forms.Label();
            this.lblRunning_StopAtValue = new System.Windows.Forms.Label();
            this.lblRunning_StopAtHeading = new System.Windows.Forms.Label();
            this.lblRunning_ZoomEachTimeValue = new System.Windows.Forms.Label();
            this.lblRunning_ZoomEachTimeHeading = new System.Windows.Forms.Label();
            this.panelTargetMagn = new System.Windows.Forms.GroupBox();
            this.panelBenchmark = new System.Windows.Forms.GroupBox();
            this.panelTimeElapsed = new System.Windows.Forms.GroupBox();
            this.panelNumberImages = new System.Windows.Forms.GroupBox();
            this.panelAuto = new System.Windows.Forms.GroupBox();
            this.ntbx_StartNumbering = new Obrilia.Basics.Controls.NumericTextBox();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errProv_NumberZero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBench_ZoomFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTime_Magn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumber_ZoomFactor)).BeginInit();
            this.gpbxCurrentlyDrawing.SuspendLayout();
            this.panelTargetMagn.SuspendLayout();
            this.panelBenchmark.SuspendLayout();
            this.panelTimeElapsed.SuspendLayout();
            this.panelNumberImages.SuspendLayout();
            this.panelAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Random Explorer";
            // 
            // cboStopMode
            // 
            this.cboStopMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStopMode.FormattingEnabled = true;
            this.cboStopMode.Items.AddRange(new object[] {
            "Target magnification",
            "Number of images drawn",
            "Amount of time elapsed"});
            this.cboStopMode.Location = new System.Drawing.Point(13, 70);
            this.cboStopMode.Name = "cboStopMode";
            this.cboStopMode.Size = new System.Drawing.Size(165, 21);
            this.cboStopMode.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cboStopMode, "Choose how Mandelbrot Explorer will decide when to stop");
            this.cboStopMode.SelectedIndexChanged += new System.EventHandler(this.cboStopMode_SelectedIndexChanged);
            // 
            // lblStopMode
            // 
            this.lblStopMode.AutoSize = true;
            this.lblStopMode.Location = new System.Drawing.Point(8, 44);
            this.lblStopMode.Name = "lblStopMode";
            this.lblStopMode.Size = new System.Drawing.Size(170, 13);
            this.lblStopMode.TabIndex = 1;
            this.lblStopMode.Text = "Zoom in at random until you reach:";
            this.toolTip1.SetToolTip(this.lblStopMode, "Choose how Mandelbrot Explorer will decide when to stop");
            // 
            // btnGo
            // 
            this.btnGo.Image = global::Obrilia.Mandel.Properties.Resources.btn_Play;
            this.btnGo.Location = new System.Drawing.Point(110, 348);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(80, 40);
            this.btnGo.TabIndex = 6;
            this.btnGo.Text = "Start";
            this.btnGo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnGo, "Start exploring at Random");
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::Obrilia.Mandel.Properties.Resources.btn_Cancel;
            this.btnCancel.Location = new System.Drawing.Point(10, 348);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel the running operation");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errProv_NumberZero
            // 
            this.errProv_NumberZero.ContainerControl = this;
            // 
            // lblTarget_ZoomFactorHeading
            // 
            this.lblTarget_ZoomFactorHeading.AutoSize = true;
            this.lblTarget_ZoomFactorHeading.Location = new System.Drawing.Point(10, 75);
            this.lblTarget_ZoomFactorHeading.Name = "lblTarget_ZoomFactorHeading";
            this.lblTarget_ZoomFactorHeading.Size = new System.Drawing.Size(91, 13);
            this.lblTarget_ZoomFactorHeading.TabIndex = 10;
            this.lblTarget_ZoomFactorHeading.Text = "Zoom Each Time:";
            this.toolTip1.SetToolTip(this.lblTarget_ZoomFactorHeading, "This is the amount by which each picture will zoom in from its predecessor");
            // 
            // tbxTarget_NumberImages
            // 
            this.tbxTarget_NumberImages.AllowCommas = false;
            this.tbxTarget_NumberImages.AllowNull = false;
            this.tbxTarget_NumberImages.Location = new System.Drawing.Point(140, 43);
            this.tbxTarget_NumberImages.Name = "tbxTarget_NumberImages";
            this.tbxTarget_NumberImages.NumericValue = 10D;
            this.tbxTarget_NumberImages.Size = new System.Drawing.Size(48, 20);
            this.tbxTarget_NumberImages.TabIndex = 9;
            this.tbxTarget_NumberImages.Text = "10";
            this.tbxTarget_NumberImages.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.tbxTarget_NumberImages, "How many images do you want to be drawn");
            this.tbxTarget_NumberImages.NumericValueChanged += new System.EventHandler(this.tbxTarget_NumberImages_NumericValueChanged);
            // 
            // lblTarget_NumberImages
            // 
            this.lblTarget_NumberImages.AutoSize = true;
            this.lblTarget_NumberImages.Location = new System.Drawing.Point(10, 45);
            this.lblTarget_NumberImages.Name = "lblTarget_NumberImages";
            this.lblTarget_NumberImages.Size = new System.Drawing.Size(124, 13);
            this.lblTarget_NumberImages.TabIndex = 8;
            this.lblTarget_NumberImages.Text = "&Number Images to Draw:";
            this.toolTip1.SetToolTip(this.lblTarget_NumberImages, "How many images do you want to be drawn");
            // 
            // tbxTarget_Magn
            // 
            this.tbxTarget_Magn.AllowCommas = true;
            this.tbxTarget_Magn.AllowNull = false;
            this.tbxTarget_Magn.Location = new System.Drawing.Point(91, 13);
            this.tbxTarget_Magn.Name = "tbxTarget_Magn";
            this.tbxTarget_Magn.NumericValue = 0D;
            this.tbxTarget_Magn.Size = new System.Drawing.Size(100, 20);
            this.tbxTarget_Magn.TabIndex = 7;
            this.tbxTarget_Magn.Text = "0";
            this.tbxTarget_Magn.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.tbxTarget_Magn, "Random images will be drawn until this magnification has been reached");
            this.tbxTarget_Magn.NumericValueChanged += new System.EventHandler(this.tbxTarget_Magn_NumericValueChanged);
            // 
            // lblTarget_Magn
            // 
            this.lblTarget_Magn.AutoSize = true;
            this.lblTarget_Magn.Location = new System.Drawing.Point(10, 15);
            this.lblTarget_Magn.Name = "lblTarget_Magn";
            this.lblTarget_Magn.Size = new System.Drawing.Size(71, 13);
            this.lblTarget_Magn.TabIndex = 6;
            this.lblTarget_Magn.Text = "&Target Magn:";
            this.toolTip1.SetToolTip(this.lblTarget_Magn, "Random images will be drawn until this magnification has been reached");
            // 
            // lblTarget_ZoomEachTimeValue
            // 
            this.lblTarget_ZoomEachTimeValue.AutoSize = true;
            this.lblTarget_ZoomEachTimeValue.Location = new System.Drawing.Point(107, 75);
            this.lblTarget_ZoomEachTimeValue.MinimumSize = new System.Drawing.Size(50, 13);
            this.lblTarget_ZoomEachTimeValue.Name = "lblTarget_ZoomEachTimeValue";
            this.lblTarget_ZoomEachTimeValue.Size = new System.Drawing.Size(50, 13);
            this.lblTarget_ZoomEachTimeValue.TabIndex = 11;
            this.lblTarget_ZoomEachTimeValue.Text = "     ";
            this.toolTip1.SetToolTip(this.lblTarget_ZoomEachTimeValue, "This is the amount by which each picture will zoom in from its predecessor");
            // 
            // dteBench_Stop
            // 
            this.dteBench_Stop.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dteBench_Stop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteBench_Stop.Location = new System.Drawing.Point(61, 70);
            this.dteBench_Stop.Name = "dteBench_Stop";
            this.dteBench_Stop.ShowUpDown = true;
            this.dteBench_Stop.Size = new System.Drawing.Size(128, 20);
            this.dteBench_Stop.TabIndex = 11;
            this.toolTip1.SetToolTip(this.dteBench_Stop, "The time you wish the whole benchmark operation to stop");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "&Stop at:";
            this.toolTip1.SetToolTip(this.label2, "The time you wish the random exploration to stop");
            // 
            // tbxBench_ImageCount
            // 
            this.tbxBench_ImageCount.AllowCommas = false;
            this.tbxBench_ImageCount.AllowNull = false;
            this.tbxBench_ImageCount.Location = new System.Drawing.Point(141, 40);
            this.tbxBench_ImageCount.Name = "tbxBench_ImageCount";
            this.tbxBench_ImageCount.NumericValue = 10D;
            this.tbxBench_ImageCount.Size = new System.Drawing.Size(48, 20);
            this.tbxBench_ImageCount.TabIndex = 9;
            this.tbxBench_ImageCount.Text = "10";
            this.tbxBench_ImageCount.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.tbxBench_ImageCount, "How many images do you want to draw on each benchmark run?");
            this.tbxBench_ImageCount.NumericValueChanged += new System.EventHandler(this.tbxBench_ImageCount_NumericValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Number Images to Draw:";
            this.toolTip1.SetToolTip(this.label3, "How many images do you want to draw?");
            // 
            // nudBench_ZoomFactor
            // 
            this.nudBench_ZoomFactor.DecimalPlaces = 1;
            this.nudBench_ZoomFactor.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudBench_ZoomFactor.Location = new System.Drawing.Point(128, 10);
            this.nudBench_ZoomFactor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBench_ZoomFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBench_ZoomFactor.Name = "nudBench_ZoomFactor";
            this.nudBench_ZoomFactor.Size = new System.Drawing.Size(61, 20);
            this.nudBench_ZoomFactor.TabIndex = 7;
            this.toolTip1.SetToolTip(this.nudBench_ZoomFactor, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            this.nudBench_ZoomFactor.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudBench_ZoomFactor.ValueChanged += new System.EventHandler(this.nudBench_ZoomFactor_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Zoom in each time:";
            this.toolTip1.SetToolTip(this.label4, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            // 
            // chkTime_CancelAtStop
            // 
            this.chkTime_CancelAtStop.AutoSize = true;
            this.chkTime_CancelAtStop.Location = new System.Drawing.Point(128, 74);
            this.chkTime_CancelAtStop.Name = "chkTime_CancelAtStop";
            this.chkTime_CancelAtStop.Size = new System.Drawing.Size(15, 14);
            this.chkTime_CancelAtStop.TabIndex = 11;
            this.toolTip1.SetToolTip(this.chkTime_CancelAtStop, resources.GetString("chkTime_CancelAtStop.ToolTip"));
            this.chkTime_CancelAtStop.UseVisualStyleBackColor = true;
            // 
            // lblTime_CancelAtStop
            // 
            this.lblTime_CancelAtStop.AutoSize = true;
            this.lblTime_CancelAtStop.Location = new System.Drawing.Point(11, 74);
            this.lblTime_CancelAtStop.Name = "lblTime_CancelAtStop";
            this.lblTime_CancelAtStop.Size = new System.Drawing.Size(109, 13);
            this.lblTime_CancelAtStop.TabIndex = 10;
            this.lblTime_CancelAtStop.Text = "Cancel at Stop Time?";
            this.toolTip1.SetToolTip(this.lblTime_CancelAtStop, resources.GetString("lblTime_CancelAtStop.ToolTip"));
            // 
            // dteTime_Stop
            // 
            this.dteTime_Stop.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dteTime_Stop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteTime_Stop.Location = new System.Drawing.Point(61, 42);
            this.dteTime_Stop.Name = "dteTime_Stop";
            this.dteTime_Stop.ShowUpDown = true;
            this.dteTime_Stop.Size = new System.Drawing.Size(128, 20);
            this.dteTime_Stop.TabIndex = 9;
            this.toolTip1.SetToolTip(this.dteTime_Stop, "The time you wish the random exploration to stop");
            // 
            // lblTime_Stop
            // 
            this.lblTime_Stop.AutoSize = true;
            this.lblTime_Stop.Location = new System.Drawing.Point(11, 44);
            this.lblTime_Stop.Name = "lblTime_Stop";
            this.lblTime_Stop.Size = new System.Drawing.Size(44, 13);
            this.lblTime_Stop.TabIndex = 8;
            this.lblTime_Stop.Text = "&Stop at:";
            this.toolTip1.SetToolTip(this.lblTime_Stop, "The time you wish the random exploration to stop");
            // 
            // lblTime_Magn
            // 
            this.lblTime_Magn.AutoSize = true;
            this.lblTime_Magn.Location = new System.Drawing.Point(11, 14);
            this.lblTime_Magn.Name = "lblTime_Magn";
            this.lblTime_Magn.Size = new System.Drawing.Size(97, 13);
            this.lblTime_Magn.TabIndex = 6;
            this.lblTime_Magn.Text = "&Zoom in each time:";
            this.toolTip1.SetToolTip(this.lblTime_Magn, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            // 
            // nudTime_Magn
            // 
            this.nudTime_Magn.DecimalPlaces = 1;
            this.nudTime_Magn.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudTime_Magn.Location = new System.Drawing.Point(128, 12);
            this.nudTime_Magn.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTime_Magn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTime_Magn.Name = "nudTime_Magn";
            this.nudTime_Magn.Size = new System.Drawing.Size(61, 20);
            this.nudTime_Magn.TabIndex = 7;
            this.toolTip1.SetToolTip(this.nudTime_Magn, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            this.nudTime_Magn.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // lblNumber_FinalMagn
            // 
            this.lblNumber_FinalMagn.AutoSize = true;
            this.lblNumber_FinalMagn.Location = new System.Drawing.Point(11, 75);
            this.lblNumber_FinalMagn.Name = "lblNumber_FinalMagn";
            this.lblNumber_FinalMagn.Size = new System.Drawing.Size(98, 13);
            this.lblNumber_FinalMagn.TabIndex = 10;
            this.lblNumber_FinalMagn.Text = "Final Magnification:";
            this.toolTip1.SetToolTip(this.lblNumber_FinalMagn, "This shows what the magnification of the final image will be");
            // 
            // tbxNumber_ImageCount
            // 
            this.tbxNumber_ImageCount.AllowCommas = false;
            this.tbxNumber_ImageCount.AllowNull = false;
            this.tbxNumber_ImageCount.Location = new System.Drawing.Point(141, 43);
            this.tbxNumber_ImageCount.Name = "tbxNumber_ImageCount";
            this.tbxNumber_ImageCount.NumericValue = 10D;
            this.tbxNumber_ImageCount.Size = new System.Drawing.Size(48, 20);
            this.tbxNumber_ImageCount.TabIndex = 9;
            this.tbxNumber_ImageCount.Text = "10";
            this.tbxNumber_ImageCount.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.tbxNumber_ImageCount, "How many images do you want to draw?");
            this.tbxNumber_ImageCount.NumericValueChanged += new System.EventHandler(this.tbxNumber_ImageCount_NumericValueChanged);
            // 
            // lblNumber_ImageCount
            // 
            this.lblNumber_ImageCount.AutoSize = true;
            this.lblNumber_ImageCount.Location = new System.Drawing.Point(11, 45);
            this.lblNumber_ImageCount.Name = "lblNumber_ImageCount";
            this.lblNumber_ImageCount.Size = new System.Drawing.Size(124, 13);
            this.lblNumber_ImageCount.TabIndex = 8;
            this.lblNumber_ImageCount.Text = "Number Images to Draw:";
            this.toolTip1.SetToolTip(this.lblNumber_ImageCount, "How many images do you want to draw?");
            // 
            // lblNumber_Magn
            // 
            this.lblNumber_Magn.AutoSize = true;
            this.lblNumber_Magn.Location = new System.Drawing.Point(11, 15);
            this.lblNumber_Magn.Name = "lblNumber_Magn";
            this.lblNumber_Magn.Size = new System.Drawing.Size(97, 13);
            this.lblNumber_Magn.TabIndex = 6;
            this.lblNumber_Magn.Text = "Zoom in each time:";
            this.toolTip1.SetToolTip(this.lblNumber_Magn, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            // 
            // nudNumber_ZoomFactor
            // 
            this.nudNumber_ZoomFactor.DecimalPlaces = 1;
            this.nudNumber_ZoomFactor.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudNumber_ZoomFactor.Location = new System.Drawing.Point(128, 13);
            this.nudNumber_ZoomFactor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNumber_ZoomFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumber_ZoomFactor.Name = "nudNumber_ZoomFactor";
            this.nudNumber_ZoomFactor.Size = new System.Drawing.Size(61, 20);
            this.nudNumber_ZoomFactor.TabIndex = 7;
            this.toolTip1.SetToolTip(this.nudNumber_ZoomFactor, "Each time the next picture is drawn, how much do you want to zoom in from the pic" +
                    "ture before");
            this.nudNumber_ZoomFactor.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudNumber_ZoomFactor.ValueChanged += new System.EventHandler(this.nudNumber_ZoomFactor_ValueChanged);
            // 
            // lblNumber_FinalMagnValue
            // 
            this.lblNumber_FinalMagnValue.AutoSize = true;
            this.lblNumber_FinalMagnValue.Location = new System.Drawing.Point(106, 75);
            this.lblNumber_FinalMagnValue.MinimumSize = new System.Drawing.Size(50, 13);
            this.lblNumber_FinalMagnValue.Name = "lblNumber_FinalMagnValue";
            this.lblNumber_FinalMagnValue.Size = new System.Drawing.Size(50, 13);
            this.lblNumber_FinalMagnValue.TabIndex = 11;
            this.lblNumber_FinalMagnValue.Text = "     ";
            this.toolTip1.SetToolTip(this.lblNumber_FinalMagnValue, "This shows what the magnification of the final image will be");
            // 
            // dteAuto_Stop
            // 
            this.dteAuto_Stop.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dteAuto_Stop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteAuto_Stop.Location = new System.Drawing.Point(61, 70);
            this.dteAuto_Stop.Name = "dteAuto_Stop";
            this.dteAuto_Stop.ShowUpDown = true;
            this.dteAuto_Stop.Size = new System.Drawing.Size(128, 20);
            this.dteAuto_Stop.TabIndex = 3;
            this.toolTip1.SetToolTip(this.dteAuto_Stop, "The time you wish the whole operation to stop");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "&Stop at:";
            this.toolTip1.SetToolTip(this.label5, "The time you wish the whole operation to stop");
            // 
            // ntbxAuto_YRes
            // 
            this.ntbxAuto_YRes.AllowCommas = false;
            this.ntbxAuto_YRes.AllowNull = false;
            this.ntbxAuto_YRes.Location = new System.Drawing.Point(83, 40);
            this.ntbxAuto_YRes.Name = "ntbxAuto_YRes";
            this.ntbxAuto_YRes.NumericValue = 240D;
            this.ntbxAuto_YRes.Size = new System.Drawing.Size(39, 20);
            this.ntbxAuto_YRes.TabIndex = 2;
            this.ntbxAuto_YRes.Text = "240";
            this.ntbxAuto_YRes.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.ntbxAuto_YRes, "The Y Resolution of the final images");
            // 
            // ntbxAuto_Magn
            // 
            this.ntbxAuto_Magn.AllowCommas = true;
            this.ntbxAuto_Magn.AllowNull = false;
            this.ntbxAuto_Magn.Location = new System.Drawing.Point(89, 14);
            this.ntbxAuto_Magn.Name = "ntbxAuto_Magn";
            this.ntbxAuto_Magn.NumericValue = 0D;
            this.ntbxAuto_Magn.Size = new System.Drawing.Size(100, 20);
            this.ntbxAuto_Magn.TabIndex = 0;
            this.ntbxAuto_Magn.Text = "0";
            this.ntbxAuto_Magn.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.ntbxAuto_Magn, "Random images will be drawn until this magnification has been reached");
            this.ntbxAuto_Magn.NumericValueChanged += new System.EventHandler(this.ntbxAuto_Magn_NumericValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "&Target Magn:";
            this.toolTip1.SetToolTip(this.label7, "Random images will be drawn until this magnification has been reached");
            // 
            // ntbxAuto_XRes
            // 
            this.ntbxAuto_XRes.AllowCommas = false;
            this.ntbxAuto_XRes.AllowNull = false;
            this.ntbxAuto_XRes.Location = new System.Drawing.Point(40, 40);
            this.ntbxAuto_XRes.Name = "ntbxAuto_XRes";
            this.ntbxAuto_XRes.NumericValue = 240D;
            this.ntbxAuto_XRes.Size = new System.Drawing.Size(39, 20);
            this.ntbxAuto_XRes.TabIndex = 1;
            this.ntbxAuto_XRes.Text = "240";
            this.ntbxAuto_XRes.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.ntbxAuto_XRes, "The X Resolution of the final images");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "&Res:";
            this.toolTip1.SetToolTip(this.label6, "The resolution of the images to draw");
            // 
            // gpbxCurrentlyDrawing
            // 
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_DrawnSoFarValue);
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_DrawnSoFarHeading);
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_StopAtValue);
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_StopAtHeading);
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_ZoomEachTimeValue);
            this.gpbxCurrentlyDrawing.Controls.Add(this.lblRunning_ZoomEachTimeHeading);
            this.gpbxCurrentlyDrawing.Location = new System.Drawing.Point(4, 212);
            this.gpbxCurrentlyDrawing.Name = "gpbxCurrentlyDrawing";
            this.gpbxCurrentlyDrawing.Size = new System.Drawing.Size(193, 112);
            this.gpbxCurrentlyDrawing.TabIndex = 16;
            this.gpbxCurrentlyDrawing.TabStop = false;
            this.gpbxCurrentlyDrawing.Text = "Currently Drawing Random Images";
            // 
            // lblRunning_DrawnSoFarValue
            // 
            this.lblRunning_DrawnSoFarValue.AutoSize = true;
            this.lblRunning_DrawnSoFarValue.Location = new System.Drawing.Point(103, 82);
            this.lblRunning_DrawnSoFarValue.MinimumSize = new System.Drawing.Size(50, 13);
            this.lblRunning_DrawnSoFarValue.Name = "lblRunning_DrawnSoFarValue";
            this.lblRunning_DrawnSoFarValue.Size = new System.Drawing.Size(50, 13);
            this.lblRunning_DrawnSoFarValue.TabIndex = 21;
            // 
            // lblRunning_DrawnSoFarHeading
            // 
            this.lblRunning_DrawnSoFarHeading.AutoSize = true;
            this.lblRunning_DrawnSoFarHeading.Location = new System.Drawing.Point(6, 82);
            this.lblRunning_DrawnSoFarHeading.Name = "lblRunning_DrawnSoFarHeading";
            this.lblRunning_DrawnSoFarHeading.Size = new System.Drawing.Size(97, 13);
            this.lblRunning_DrawnSoFarHeading.TabIndex = 20;
            this.lblRunning_DrawnSoFarHeading.Text = "Images Completed:";
            // 
            // lblRunning_StopAtValue
            // 
            this.lblRunning_StopAtValue.AutoSize = true;
            this.lblRunning_StopAtValue.Location = new System.Drawing.Point(50, 52);
            this.lblRunning_StopAtValue.MinimumSize = new System.Drawing.Size(50, 13);
            this.lblRunning_StopAtValue.Name = "lblRunning_StopAtValue";
            this.lblRunning_StopAtValue.Size = new System.Drawing.Size(50, 13);
            this.lblRunning_StopAtValue.TabIndex = 19;
            // 
            // lblRunning_StopAtHeading
            // 
            this.lblRunning_StopAtHeading.AutoSize = true;
            this.lblRunning_StopAtHeading.Location = new System.Drawing.Point(6, 52);
            this.lblRunning_StopAtHeading.Name = "lblRunning_StopAtHeading";
            this.lblRunning_StopAtHeading.Size = new System.Drawing.Size(38, 13);
            this.lblRunning_StopAtHeading.TabIndex = 18;
            this.lblRunning_StopAtHeading.Text = "Stop...";
            // 
            // lblRunning_ZoomEachTimeValue
            // 
            this.lblRunning_ZoomEachTimeValue.AutoSize = true;
            this.lblRunning_ZoomEachTimeValue.Location = new System.Drawing.Point(103, 22);
            this.lblRunning_ZoomEachTimeValue.MinimumSize = new System.Drawing.Size(50, 13);
            this.lblRunning_ZoomEachTimeValue.Name = "lblRunning_ZoomEachTimeValue";
            this.lblRunning_ZoomEachTimeValue.Size = new System.Drawing.Size(50, 13);
            this.lblRunning_ZoomEachTimeValue.TabIndex = 17;
            // 
            // lblRunning_ZoomEachTimeHeading
            // 
            this.lblRunning_ZoomEachTimeHeading.AutoSize = true;
            this.lblRunning_ZoomEachTimeHeading.Location = new System.Drawing.Point(6, 22);
            this.lblRunning_ZoomEachTimeHeading.Name = "lblRunning_ZoomEachTimeHeading";
            this.lblRunning_ZoomEachTimeHeading.Size = new System.Drawing.Size(91, 13);
            this.lblRunning_ZoomEachTimeHeading.TabIndex = 16;
            this.lblRunning_ZoomEachTimeHeading.Text = "Zoom Each Time:";
            // 
            // panelTargetMagn
            // 
            this.panelTargetMagn.Controls.Add(this.lblTarget_ZoomFactorHeading);
            this.panelTargetMagn.Controls.Add(this.tbxTarget_NumberImages);
            this.panelTargetMagn.Controls.Add(this.lblTarget_NumberImages);
            this.panelTargetMagn.Controls.Add(this.tbxTarget_Magn);
            this.panelTargetMagn.Controls.Add(this.lblTarget_Magn);
            this.panelTargetMagn.Controls.Add(this.lblTarget_ZoomEachTimeValue);
            this.panelTargetMagn.Location = new System.Drawing.Point(0, 100);
            this.panelTargetMagn.Name = "panelTargetMagn";
            this.panelTargetMagn.Size = new System.Drawing.Size(200, 100);
            this.panelTargetMagn.TabIndex = 17;
            this.panelTargetMagn.TabStop = false;
            // 
            // panelBenchmark
            // 
            this.panelBenchmark.Controls.Add(this.dteBench_Stop);
            this.panelBenchmark.Controls.Add(this.label2);
            this.panelBenchmark.Controls.Add(this.tbxBench_ImageCount);
            this.panelBenchmark.Controls.Add(this.label3);
            this.panelBenchmark.Controls.Add(this.nudBench_ZoomFactor);
            this.panelBenchmark.Controls.Add(this.label4);
            this.panelBenchmark.Location = new System.Drawing.Point(0, 100);
            this.panelBenchmark.Name = "panelBenchmark";
            this.panelBenchmark.Size = new System.Drawing.Size(200, 100);
            this.panelBenchmark.TabIndex = 18;
            this.panelBenchmark.TabStop = false;
            // 
            // panelTimeElapsed
            // 
            this.panelTimeElapsed.Controls.Add(this.chkTime_CancelAtStop);
            this.panelTimeElapsed.Controls.Add(this.lblTime_CancelAtStop);
            this.panelTimeElapsed.Controls.Add(this.dteTime_Stop);
            this.panelTimeElapsed.Controls.Add(this.lblTime_Stop);
            this.panelTimeElapsed.Controls.Add(this.lblTime_Magn);
            this.panelTimeElapsed.Controls.Add(this.nudTime_Magn);
            this.panelTimeElapsed.Location = new System.Drawing.Point(0, 100);
            this.panelTimeElapsed.Name = "panelTimeElapsed";
            this.panelTimeElapsed.Size = new System.Drawing.Size(200, 100);
            this.panelTimeElapsed.TabIndex = 19;
            this.panelTimeElapsed.TabStop = false;
            // 
            // panelNumberImages
            // 
            this.panelNumberImages.Controls.Add(this.lblNumber_FinalMagn);
            this.panelNumberImages.Controls.Add(this.tbxNumber_ImageCount);
            this.panelNumberImages.Controls.Add(this.lblNumber_ImageCount);
            this.panelNumberImages.Controls.Add(this.lblNumber_Magn);
            this.panelNumberImages.Controls.Add(this.nudNumber_ZoomFactor);
            this.panelNumberImages.Controls.Add(this.lblNumber_FinalMagnValue);
            this.panelNumberImages.Location = new System.Drawing.Point(0, 100);
            this.panelNumberImages.Name = "panelNumberImages";
            this.panelNumberImages.Size = new System.Drawing.Size(200, 100);
            this.panelNumberImages.TabIndex = 20;
            this.panelNumberImages.TabStop = false;
            // 
            // panelAuto
            // 
            this.panelAuto.Controls.Add(this.label8);
            this.panelAuto.Controls.Add(this.ntbx_StartNumbering);
            this.panelAuto.Controls.Add(this.label6);
            this.panelAuto.Controls.Add(this.ntbxAuto_XRes);
            this.panelAuto.Controls.Add(this.ntbxAuto_Magn);
            this.panelAuto.Controls.Add(this.label7);
            this.panelAuto.Controls.Add(this.dteAuto_Stop);
            this.panelAuto.Controls.Add(this.label5);
            this.panelAuto.Controls.Add(this.ntbxAuto_YRes);
            this.panelAuto.Location = new System.Drawing.Point(0, 100);
            this.panelAuto.Name = "panelAuto";
            this.panelAuto.Size = new System.Drawing.Size(200, 100);
            this.panelAuto.TabIndex = 21;
            this.panelAuto.TabStop = false;
            // 
            // ntbx_StartNumbering
            // 
            this.ntbx_StartNumbering.AllowCommas = false;
            this.ntbx_StartNumbering.AllowNull = false;
            this.ntbx_StartNumbering.Location = new System.Drawing.Point(151, 40);
            this.ntbx_StartNumbering.Name = "ntbx_StartNumbering";
            this.ntbx_StartNumbering.NumericValue = 10D;
            this.ntbx_StartNumbering.Size = new System.Drawing.Size(39, 20);
            this.ntbx_StartNumbering.TabIndex = 14;
            this.ntbx_StartNumbering.Text = "10";
            this.ntbx_StartNumbering.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.AllowIntegers;
            this.toolTip1.SetToolTip(this.ntbx_StartNumbering, "The number of the first image to be produced");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(126, 44);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(21, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "1st";
            this.toolTip1.SetToolTip(this.label8, "The number of the first image to be produced");
            // 
            // RandomExplorePlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpbxCurrentlyDrawing);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.lblStopMode);
            this.Controls.Add(this.cboStopMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelAuto);
            this.Controls.Add(this.panelBenchmark);
            this.Controls.Add(this.panelTimeElapsed);
            this.Controls.Add(this.panelNumberImages);
            this.Controls.Add(this.panelTargetMagn);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "RandomExplorePlugin";
            this.Size = new System.Drawing.Size(200, 400);
            ((System.ComponentModel.ISupportInitialize)(this.errProv_NumberZero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBench_ZoomFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTime_Magn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumber_ZoomFactor)).EndInit();
            this.gpbxCurrentlyDrawing.ResumeLayout(false);
            this.gpbxCurrentlyDrawing.PerformLayout();
            this.panelTargetMagn.ResumeLayout(false);
            this.panelTargetMagn.PerformLayout();
            this.panelBenchmark.ResumeLayout(false);
            this.panelBenchmark.PerformLayout();
            this.panelTimeElapsed.ResumeLayout(false);
            this.panelTimeElapsed.PerformLayout();
            this.panelNumberImages.ResumeLayout(false);
            this.panelNumberImages.PerformLayout();
            this.panelAuto.ResumeLayout(false);
            this.panelAuto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboStopMode;
        private System.Windows.Forms.Label lblStopMode;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errProv_NumberZero;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox gpbxCurrentlyDrawing;
        private System.Windows.Forms.Label lblRunning_DrawnSoFarValue;
        private System.Windows.Forms.Label lblRunning_DrawnSoFarHeading;
        private System.Windows.Forms.Label lblRunning_StopAtValue;
        private System.Windows.Forms.Label lblRunning_StopAtHeading;
        private System.Windows.Forms.Label lblRunning_ZoomEachTimeValue;
        private System.Windows.Forms.Label lblRunning_ZoomEachTimeHeading;
        private System.Windows.Forms.GroupBox panelTargetMagn;
        private System.Windows.Forms.Label lblTarget_ZoomFactorHeading;
        private Obrilia.Basics.Controls.NumericTextBox tbxTarget_NumberImages;
        private System.Windows.Forms.Label lblTarget_NumberImages;
        private Obrilia.Basics.Controls.NumericTextBox tbxTarget_Magn;
        private System.Windows.Forms.Label lblTarget_Magn;
        private System.Windows.Forms.Label lblTarget_ZoomEachTimeValue;
        private System.Windows.Forms.GroupBox panelBenchmark;
        private System.Windows.Forms.DateTimePicker dteBench_Stop;
        private System.Windows.Forms.Label label2;
        private Obrilia.Basics.Controls.NumericTextBox tbxBench_ImageCount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudBench_ZoomFactor;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox panelTimeElapsed;
        private System.Windows.Forms.CheckBox chkTime_CancelAtStop;
        private System.Windows.Forms.Label lblTime_CancelAtStop;
        private System.Windows.Forms.DateTimePicker dteTime_Stop;
        private System.Windows.Forms.Label lblTime_Stop;
        private System.Windows.Forms.Label lblTime_Magn;
        private System.Windows.Forms.NumericUpDown nudTime_Magn;
        private System.Windows.Forms.GroupBox panelNumberImages;
        private System.Windows.Forms.Label lblNumber_FinalMagn;
        private Obrilia.Basics.Controls.NumericTextBox tbxNumber_ImageCount;
        private System.Windows.Forms.Label lblNumber_ImageCount;
        private System.Windows.Forms.Label lblNumber_Magn;
        private System.Windows.Forms.NumericUpDown nudNumber_ZoomFactor;
        private System.Windows.Forms.Label lblNumber_FinalMagnValue;
        private System.Windows.Forms.GroupBox panelAuto;
        private System.Windows.Forms.Label label6;
        private Obrilia.Basics.Controls.NumericTextBox ntbxAuto_XRes;
        private Obrilia.Basics.Controls.NumericTextBox ntbxAuto_Magn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dteAuto_Stop;
        private System.Windows.Forms.Label label5;
        private Obrilia.Basics.Controls.NumericTextBox ntbxAuto_YRes;
        private System.Windows.Forms.Label label8;
        private Obrilia.Basics.Controls.NumericTextBox ntbx_StartNumbering;
    }
}
