namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    partial class MandelbrotControl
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
            this.selectMaxDwell1 = new SelectMaxDwell();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cboAntiAlias = new System.Windows.Forms.ComboBox();
            this.lblAntiAlias = new System.Windows.Forms.Label();
            this.lblSmoothHead = new System.Windows.Forms.Label();
            this.cboSmoothing = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // selectMaxDwell1
            // 
            this.selectMaxDwell1.HideHeading = false;
            this.selectMaxDwell1.Location = new System.Drawing.Point(0, 19);
            this.selectMaxDwell1.Name = "selectMaxDwell1";
            this.selectMaxDwell1.Size = new System.Drawing.Size(180, 80);
            this.selectMaxDwell1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.selectMaxDwell1, "Choose the Maximum Dwell for the Mandelbrot Set you will draw");
            this.selectMaxDwell1.ValuesChanged += new System.EventHandler(this.selectMaxDwell1_ValuesChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Detailed Settings";
            // 
            // cboAntiAlias
            // 
            this.cboAntiAlias.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAntiAlias.FormattingEnabled = true;
            this.cboAntiAlias.Items.AddRange(new object[] {
            "Off",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.cboAntiAlias.Location = new System.Drawing.Point(74, 105);
            this.cboAntiAlias.Name = "cboAntiAlias";
            this.cboAntiAlias.Size = new System.Drawing.Size(88, 21);
            this.cboAntiAlias.TabIndex = 2;
            // 
            // lblAntiAlias
            // 
            this.lblAntiAlias.AutoSize = true;
            this.lblAntiAlias.Location = new System.Drawing.Point(3, 108);
            this.lblAntiAlias.Name = "lblAntiAlias";
            this.lblAntiAlias.Size = new System.Drawing.Size(58, 13);
            this.lblAntiAlias.TabIndex = 3;
            this.lblAntiAlias.Text = "Despeckle";
            // 
            // lblSmoothHead
            // 
            this.lblSmoothHead.AutoSize = true;
            this.lblSmoothHead.Location = new System.Drawing.Point(3, 139);
            this.lblSmoothHead.Name = "lblSmoothHead";
            this.lblSmoothHead.Size = new System.Drawing.Size(57, 13);
            this.lblSmoothHead.TabIndex = 4;
            this.lblSmoothHead.Text = "Smoothing";
            // 
            // cboSmoothing
            // 
            this.cboSmoothing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSmoothing.FormattingEnabled = true;
            this.cboSmoothing.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.cboSmoothing.Location = new System.Drawing.Point(74, 136);
            this.cboSmoothing.Name = "cboSmoothing";
            this.cboSmoothing.Size = new System.Drawing.Size(88, 21);
            this.cboSmoothing.TabIndex = 5;
            this.toolTip1.SetToolTip(this.cboSmoothing, "Turns smoothing on or off for the fractal");
            // 
            // MandelbrotControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboSmoothing);
            this.Controls.Add(this.lblSmoothHead);
            this.Controls.Add(this.lblAntiAlias);
            this.Controls.Add(this.cboAntiAlias);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.selectMaxDwell1);
            this.Name = "MandelbrotControl";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SelectMaxDwell selectMaxDwell1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cboAntiAlias;
        private System.Windows.Forms.Label lblAntiAlias;
        private System.Windows.Forms.Label lblSmoothHead;
        private System.Windows.Forms.ComboBox cboSmoothing;
    }
}
