namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    partial class JuliaControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.selectMaxDwell1 = new SelectMaxDwell();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxX = new Obrilia.Basics.Controls.NumericTextBox();
            this.tbxY = new Obrilia.Basics.Controls.NumericTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cboSmoothing = new System.Windows.Forms.ComboBox();
            this.lblSmoothHead = new System.Windows.Forms.Label();
            this.gpboxDefiningPoint = new System.Windows.Forms.GroupBox();
            this.gpboxSmooth = new System.Windows.Forms.GroupBox();
            this.gpboxMaxDwell = new System.Windows.Forms.GroupBox();
            this.gpboxDefiningPoint.SuspendLayout();
            this.gpboxSmooth.SuspendLayout();
            this.gpboxMaxDwell.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Detailed Settings";
            // 
            // selectMaxDwell1
            // 
            this.selectMaxDwell1.HideHeading = true;
            this.selectMaxDwell1.Location = new System.Drawing.Point(1, 17);
            this.selectMaxDwell1.Name = "selectMaxDwell1";
            this.selectMaxDwell1.Size = new System.Drawing.Size(174, 80);
            this.selectMaxDwell1.TabIndex = 6;
            this.toolTip1.SetToolTip(this.selectMaxDwell1, "Choose the Maximum Dwell for the Mandelbrot Set you will draw");
            this.selectMaxDwell1.ValuesChanged += new System.EventHandler(this.selectMaxDwell1_ValuesChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "X:";
            this.toolTip1.SetToolTip(this.label3, "Set the X Co-ordinate of the point which defines the Julia Set");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Y:";
            this.toolTip1.SetToolTip(this.label4, "Set the Y Co-ordinate of the point which defines the Julia Set");
            // 
            // tbxX
            // 
            this.tbxX.AllowCommas = false;
            this.tbxX.AllowNull = true;
            this.tbxX.Location = new System.Drawing.Point(33, 19);
            this.tbxX.Name = "tbxX";
            this.tbxX.NumericValue = 0D;
            this.tbxX.Size = new System.Drawing.Size(127, 20);
            this.tbxX.TabIndex = 3;
            this.tbxX.Text = "0";
            this.tbxX.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Double;
            this.toolTip1.SetToolTip(this.tbxX, "Set the X Co-ordinate of the point which defines the Julia Set");
            this.tbxX.NumericValueChanged += new System.EventHandler(this.tbx_NumericValueChanged);
            // 
            // tbxY
            // 
            this.tbxY.AllowCommas = false;
            this.tbxY.AllowNull = true;
            this.tbxY.Location = new System.Drawing.Point(33, 45);
            this.tbxY.Name = "tbxY";
            this.tbxY.NumericValue = 0D;
            this.tbxY.Size = new System.Drawing.Size(127, 20);
            this.tbxY.TabIndex = 5;
            this.tbxY.Text = "0";
            this.tbxY.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Double;
            this.toolTip1.SetToolTip(this.tbxY, "Set the Y Co-ordinate of the point which defines the Julia Set");
            this.tbxY.NumericValueChanged += new System.EventHandler(this.tbx_NumericValueChanged);
            // 
            // cboSmoothing
            // 
            this.cboSmoothing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSmoothing.FormattingEnabled = true;
            this.cboSmoothing.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.cboSmoothing.Location = new System.Drawing.Point(67, 8);
            this.cboSmoothing.Name = "cboSmoothing";
            this.cboSmoothing.Size = new System.Drawing.Size(103, 21);
            this.cboSmoothing.TabIndex = 8;
            this.toolTip1.SetToolTip(this.cboSmoothing, "Turns smoothing on or off for the fractal");
            // 
            // lblSmoothHead
            // 
            this.lblSmoothHead.AutoSize = true;
            this.lblSmoothHead.Location = new System.Drawing.Point(1, 11);
            this.lblSmoothHead.Name = "lblSmoothHead";
            this.lblSmoothHead.Size = new System.Drawing.Size(60, 13);
            this.lblSmoothHead.TabIndex = 7;
            this.lblSmoothHead.Text = "Smoothing:";
            // 
            // gpboxDefiningPoint
            // 
            this.gpboxDefiningPoint.Controls.Add(this.tbxX);
            this.gpboxDefiningPoint.Controls.Add(this.label3);
            this.gpboxDefiningPoint.Controls.Add(this.label4);
            this.gpboxDefiningPoint.Controls.Add(this.tbxY);
            this.gpboxDefiningPoint.Location = new System.Drawing.Point(2, 19);
            this.gpboxDefiningPoint.Name = "gpboxDefiningPoint";
            this.gpboxDefiningPoint.Size = new System.Drawing.Size(176, 75);
            this.gpboxDefiningPoint.TabIndex = 10;
            this.gpboxDefiningPoint.TabStop = false;
            this.gpboxDefiningPoint.Text = "Defining Point for Julia Set:";
            // 
            // gpboxSmooth
            // 
            this.gpboxSmooth.Controls.Add(this.cboSmoothing);
            this.gpboxSmooth.Controls.Add(this.lblSmoothHead);
            this.gpboxSmooth.Location = new System.Drawing.Point(3, 168);
            this.gpboxSmooth.Name = "gpboxSmooth";
            this.gpboxSmooth.Size = new System.Drawing.Size(176, 40);
            this.gpboxSmooth.TabIndex = 11;
            this.gpboxSmooth.TabStop = false;
            // 
            // gpboxMaxDwell
            // 
            this.gpboxMaxDwell.Controls.Add(this.selectMaxDwell1);
            this.gpboxMaxDwell.Location = new System.Drawing.Point(2, 95);
            this.gpboxMaxDwell.Name = "gpboxMaxDwell";
            this.gpboxMaxDwell.Size = new System.Drawing.Size(176, 73);
            this.gpboxMaxDwell.TabIndex = 12;
            this.gpboxMaxDwell.TabStop = false;
            this.gpboxMaxDwell.Text = "Maximum Dwell:";
            // 
            // JuliaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpboxMaxDwell);
            this.Controls.Add(this.gpboxSmooth);
            this.Controls.Add(this.gpboxDefiningPoint);
            this.Controls.Add(this.label1);
            this.Name = "JuliaControl";
            this.Size = new System.Drawing.Size(180, 210);
            this.gpboxDefiningPoint.ResumeLayout(false);
            this.gpboxDefiningPoint.PerformLayout();
            this.gpboxSmooth.ResumeLayout(false);
            this.gpboxSmooth.PerformLayout();
            this.gpboxMaxDwell.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private SelectMaxDwell selectMaxDwell1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Obrilia.Basics.Controls.NumericTextBox tbxX;
        private Obrilia.Basics.Controls.NumericTextBox tbxY;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblSmoothHead;
        private System.Windows.Forms.GroupBox gpboxDefiningPoint;
        private System.Windows.Forms.GroupBox gpboxSmooth;
        private System.Windows.Forms.GroupBox gpboxMaxDwell;
        private System.Windows.Forms.ComboBox cboSmoothing;
    }
}
