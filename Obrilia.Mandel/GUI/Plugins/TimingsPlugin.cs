/*
 * Shows two sets of timings read from the inherited engine field: how long the displayed fractal
 * took to calculate and paint, and the running operation's status, percent done, elapsed time and
 * estimate. It also has a Cancel button that asks the engine to stop. Becoming current, an
 * application state change and a progress update each trigger a full refresh through
 * UpdateDisplay. A control panel clock tick refreshes only the elapsed time, which keeps changing
 * between engine events. DisplayTimespan turns every duration into the text shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;


namespace Obrilia.Mandel.GUI.Plugins
{
    public class TimingsPlugin : ControlPanelPlugin
    {
        private IContainer components;
        private Label lblPluginHeading;
        private Button btnCancel;
        private GroupBox groupBox1;
        private Label lblCurrentPaintValue;
        private Label lblCurrentCalcValue;
        private Label lblCurrentPaintLabel;
        private Label lblCurrentCalcLabel;
        private GroupBox groupBox2;
        private Label lblRunningOperationValue;
        private Label lblRunningEstimateValue;
        private Label lblRunningPercentValue;
        private Label lblRunningElapsedValue;
        private Label lblRunningElapsedLabel;
        private Label lblRunningPercentLabel;
        private Label lblRunningEstimateLabel;
        private Label lblRunningOperationLabel;

        #region   INITIALIZATION

        internal TimingsPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            InitializeComponent();            
        }

        #endregion -INITIALIZATION



        #region  PROPERTIES

        internal override string DisplayName
        {
            get { return "Timing Information"; }
        }

        internal override string HelpURL
        {
            get { return "/help/3.0/advfeat/tools/timing.htm"; }
        }

        internal override Image Icon
        {
            get { return Properties.Resources.plugin_Clock; }
        }

        #endregion -PROPERTIES



        #region  METHODS

        internal override void PluginNowCurrent()
        {
            UpdateDisplay();
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            UpdateDisplay();
        }

        internal override void EngineOperationProgressUpdated(OperationProgressUpdatedArgs args)
        {
            UpdateDisplay();
        }

        internal override void ControlPanelClockTick()
        {
            UpdateElapsedTime();
        }

        /// <summary>
        /// Layout is suspended while the labels change and resumed at the end, so the panel lays
        /// out once rather than after each label update.
        /// </summary>
        private void UpdateDisplay()
        {
            SuspendLayout();

            lblCurrentCalcValue.Text = DisplayTimespan(engine.CurrentCalculateTime, true);
            lblCurrentPaintValue.Text = DisplayTimespan(engine.CurrentPaintTime, true);

            lblRunningOperationValue.Text = engine.CurrentOperationStatus;
            // When the status is "Idle" a placeholder is shown; otherwise the percent is padded to
            // two digits, so 7 shows as "07 %" and 100 as "100 %".
            lblRunningPercentValue.Text = (engine.CurrentOperationStatus == "Idle") ? 
                " - - %" : engine.CurrentOperationProgressPercent.ToString("00") + " %";

            // The estimate is picked by exact match on the status string. Any status not listed,
            // such as "Idle", keeps TimeSpan.Zero, which DisplayTimespan renders as the dashed
            // placeholder.
            TimeSpan timespanEstimate = TimeSpan.Zero;
            if (engine.CurrentOperationStatus == "Calculating")
            {
                timespanEstimate = engine.CalculationEstimate;
            }
            if (engine.CurrentOperationStatus == "Painting")
            {
                timespanEstimate = engine.PaintingEstimate;
            }
            if (engine.CurrentOperationStatus == "Smoothing")
            {
                timespanEstimate = engine.SmoothingEstimate;
            }
            if (engine.CurrentOperationStatus == "Choosing Next")
            {
                timespanEstimate = engine.RandomPointLocatorTimeEstimate;
            }
            if (engine.CurrentOperationStatus == "Uploading")
            {
                timespanEstimate = engine.FtpTimeEstimate;
            }

            lblRunningEstimateValue.Text = DisplayTimespan(timespanEstimate, true);

            // The Cancel button is re-enabled or disabled on every full refresh to follow the
            // engine's CancelAllowed flag.
            btnCancel.Enabled = engine.CancelAllowed;


            UpdateElapsedTime();
            ResumeLayout();
        }

        /// <summary>
        /// Elapsed time is measured from the engine's process start to now. If the start is not in
        /// the past, the result is zero or negative and shows as the placeholder; with lessThanOne
        /// false, half a second shows as "0 : 00 : 00".
        /// </summary>
        private void UpdateElapsedTime()
        {
            lblRunningElapsedValue.Text = DisplayTimespan(DateTime.Now - engine.CurrentOperationProcessStart, false);
        }

        /// <summary>
        /// TotalHours is floored so that days fold into the hours. For example, 1 day 2 h 5 m 9 s
        /// gives 26.08 hours, which renders as "26 : 05 : 09". A duration of zero or less returns
        /// dashes, and when lessThanOne is set, anything under a second returns "&lt; 1 second".
        /// </summary>
        private string DisplayTimespan(TimeSpan toRender, bool lessThanOne)
        {
            if (toRender <= TimeSpan.Zero)
            {
                return " - - : - - : - -";
            }
            else if (lessThanOne && toRender < TimeSpan.FromSeconds(1))
            {
                return "< 1 second";
            }
            else
            {
                return Math.Floor(toRender.TotalHours) + " : " +
                   toRender.Minutes.ToString("00") + " : " +
                   toRender.Seconds.ToString("00"); ;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            engine.CancelOperation();
        }

        #endregion -METHODS






        #region  DISPOSAL

        /// <summary>
        /// The designer container is released only on an explicit dispose and only if it exists;
        /// base disposal always follows.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion -DISPOSAL



        #region  WINDOWS FORM DESIGNER

        /// <summary>
        /// The width is fixed at 200 and the height is at least 400, because a MaximumSize height
        /// of 0 sets no upper limit.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPluginHeading = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCurrentPaintValue = new System.Windows.Forms.Label();
            this.lblCurrentCalcValue = new System.Windows.Forms.Label();
            this.lblCurrentPaintLabel = new System.Windows.Forms.Label();
            this.lblCurrentCalcLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblRunningOperationValue = new System.Windows.Forms.Label();
            this.lblRunningEstimateValue = new System.Windows.Forms.Label();
            this.lblRunningPercentValue = new System.Windows.Forms.Label();
            this.lblRunningElapsedValue = new System.Windows.Forms.Label();
            this.lblRunningElapsedLabel = new System.Windows.Forms.Label();
            this.lblRunningPercentLabel = new System.Windows.Forms.Label();
            this.lblRunningEstimateLabel = new System.Windows.Forms.Label();
            this.lblRunningOperationLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPluginHeading
            // 
            this.lblPluginHeading.AutoSize = true;
            this.lblPluginHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPluginHeading.Location = new System.Drawing.Point(10, 8);
            this.lblPluginHeading.Name = "lblPluginHeading";
            this.lblPluginHeading.Size = new System.Drawing.Size(135, 16);
            this.lblPluginHeading.TabIndex = 3;
            this.lblPluginHeading.Text = "Timing Information";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::Obrilia.Mandel.Properties.Resources.btn_Cancel;
            this.btnCancel.Location = new System.Drawing.Point(60, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 40);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblCurrentPaintValue);
            this.groupBox1.Controls.Add(this.lblCurrentCalcValue);
            this.groupBox1.Controls.Add(this.lblCurrentPaintLabel);
            this.groupBox1.Controls.Add(this.lblCurrentCalcLabel);
            this.groupBox1.Location = new System.Drawing.Point(2, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(195, 80);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Currently Displayed Fractal Took:";
            // 
            // lblCurrentPaintValue
            // 
            this.lblCurrentPaintValue.AutoSize = true;
            this.lblCurrentPaintValue.Location = new System.Drawing.Point(112, 57);
            this.lblCurrentPaintValue.Name = "lblCurrentPaintValue";
            this.lblCurrentPaintValue.Size = new System.Drawing.Size(52, 13);
            this.lblCurrentPaintValue.TabIndex = 12;
            this.lblCurrentPaintValue.Text = "- - : - - : - -";
            // 
            // lblCurrentCalcValue
            // 
            this.lblCurrentCalcValue.AutoSize = true;
            this.lblCurrentCalcValue.Location = new System.Drawing.Point(112, 31);
            this.lblCurrentCalcValue.Name = "lblCurrentCalcValue";
            this.lblCurrentCalcValue.Size = new System.Drawing.Size(52, 13);
            this.lblCurrentCalcValue.TabIndex = 11;
            this.lblCurrentCalcValue.Text = "- - : - - : - -";
            // 
            // lblCurrentPaintLabel
            // 
            this.lblCurrentPaintLabel.AutoSize = true;
            this.lblCurrentPaintLabel.Location = new System.Drawing.Point(23, 57);
            this.lblCurrentPaintLabel.Name = "lblCurrentPaintLabel";
            this.lblCurrentPaintLabel.Size = new System.Drawing.Size(34, 13);
            this.lblCurrentPaintLabel.TabIndex = 10;
            this.lblCurrentPaintLabel.Text = "Paint:";
            // 
            // lblCurrentCalcLabel
            // 
            this.lblCurrentCalcLabel.AutoSize = true;
            this.lblCurrentCalcLabel.Location = new System.Drawing.Point(23, 31);
            this.lblCurrentCalcLabel.Name = "lblCurrentCalcLabel";
            this.lblCurrentCalcLabel.Size = new System.Drawing.Size(54, 13);
            this.lblCurrentCalcLabel.TabIndex = 9;
            this.lblCurrentCalcLabel.Text = "Calculate:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblRunningOperationValue);
            this.groupBox2.Controls.Add(this.lblRunningEstimateValue);
            this.groupBox2.Controls.Add(this.lblRunningPercentValue);
            this.groupBox2.Controls.Add(this.lblRunningElapsedValue);
            this.groupBox2.Controls.Add(this.lblRunningElapsedLabel);
            this.groupBox2.Controls.Add(this.lblRunningPercentLabel);
            this.groupBox2.Controls.Add(this.lblRunningEstimateLabel);
            this.groupBox2.Controls.Add(this.lblRunningOperationLabel);
            this.groupBox2.Location = new System.Drawing.Point(3, 143);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(195, 141);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Currently Running:";
            // 
            // lblRunningOperationValue
            // 
            this.lblRunningOperationValue.AutoSize = true;
            this.lblRunningOperationValue.Location = new System.Drawing.Point(112, 28);
            this.lblRunningOperationValue.Name = "lblRunningOperationValue";
            this.lblRunningOperationValue.Size = new System.Drawing.Size(24, 13);
            this.lblRunningOperationValue.TabIndex = 25;
            this.lblRunningOperationValue.Text = "n/a";
            // 
            // lblRunningEstimateValue
            // 
            this.lblRunningEstimateValue.AutoSize = true;
            this.lblRunningEstimateValue.Location = new System.Drawing.Point(112, 106);
            this.lblRunningEstimateValue.Name = "lblRunningEstimateValue";
            this.lblRunningEstimateValue.Size = new System.Drawing.Size(52, 13);
            this.lblRunningEstimateValue.TabIndex = 24;
            this.lblRunningEstimateValue.Text = "- - : - - : - -";
            // 
            // lblRunningPercentValue
            // 
            this.lblRunningPercentValue.AutoSize = true;
            this.lblRunningPercentValue.Location = new System.Drawing.Point(112, 80);
            this.lblRunningPercentValue.Name = "lblRunningPercentValue";
            this.lblRunningPercentValue.Size = new System.Drawing.Size(27, 13);
            this.lblRunningPercentValue.TabIndex = 23;
            this.lblRunningPercentValue.Text = " -- %";
            // 
            // lblRunningElapsedValue
            // 
            this.lblRunningElapsedValue.AutoSize = true;
            this.lblRunningElapsedValue.Location = new System.Drawing.Point(112, 54);
            this.lblRunningElapsedValue.Name = "lblRunningElapsedValue";
            this.lblRunningElapsedValue.Size = new System.Drawing.Size(52, 13);
            this.lblRunningElapsedValue.TabIndex = 22;
            this.lblRunningElapsedValue.Text = "- - : - - : - -";
            // 
            // lblRunningElapsedLabel
            // 
            this.lblRunningElapsedLabel.AutoSize = true;
            this.lblRunningElapsedLabel.Location = new System.Drawing.Point(23, 54);
            this.lblRunningElapsedLabel.Name = "lblRunningElapsedLabel";
            this.lblRunningElapsedLabel.Size = new System.Drawing.Size(74, 13);
            this.lblRunningElapsedLabel.TabIndex = 21;
            this.lblRunningElapsedLabel.Text = "Time Elapsed:";
            // 
            // lblRunningPercentLabel
            // 
            this.lblRunningPercentLabel.AutoSize = true;
            this.lblRunningPercentLabel.Location = new System.Drawing.Point(23, 80);
            this.lblRunningPercentLabel.Name = "lblRunningPercentLabel";
            this.lblRunningPercentLabel.Size = new System.Drawing.Size(76, 13);
            this.lblRunningPercentLabel.TabIndex = 20;
            this.lblRunningPercentLabel.Text = "Percent Done:";
            // 
            // lblRunningEstimateLabel
            // 
            this.lblRunningEstimateLabel.AutoSize = true;
            this.lblRunningEstimateLabel.Location = new System.Drawing.Point(23, 106);
            this.lblRunningEstimateLabel.Name = "lblRunningEstimateLabel";
            this.lblRunningEstimateLabel.Size = new System.Drawing.Size(82, 13);
            this.lblRunningEstimateLabel.TabIndex = 19;
            this.lblRunningEstimateLabel.Text = "Estimated Time:";
            // 
            // lblRunningOperationLabel
            // 
            this.lblRunningOperationLabel.AutoSize = true;
            this.lblRunningOperationLabel.Location = new System.Drawing.Point(23, 28);
            this.lblRunningOperationLabel.Name = "lblRunningOperationLabel";
            this.lblRunningOperationLabel.Size = new System.Drawing.Size(56, 13);
            this.lblRunningOperationLabel.TabIndex = 18;
            this.lblRunningOperationLabel.Text = "Operation:";
            // 
            // TimingsPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPluginHeading);
            this.Controls.Add(this.groupBox1);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "TimingsPlugin";
            this.Size = new System.Drawing.Size(200, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion -WINDOWS FORM DESIGNER
	}
}
