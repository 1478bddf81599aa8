namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    partial class SelectFractalControl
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
            this.cboFractalType = new System.Windows.Forms.ComboBox();
            this.juliaControl = new JuliaControl();
            this.mandelbrotControl = new MandelbrotControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cboFractalType
            // 
            this.cboFractalType.DisplayMember = "0";
            this.cboFractalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFractalType.FormattingEnabled = true;
            this.cboFractalType.Items.AddRange(new object[] {
            "Mandelbrot Set",
            "Julia Set"});
            this.cboFractalType.Location = new System.Drawing.Point(0, 0);
            this.cboFractalType.Name = "cboFractalType";
            this.cboFractalType.Size = new System.Drawing.Size(180, 21);
            this.cboFractalType.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cboFractalType, "Select the family of fractals to render");
            this.cboFractalType.SelectedIndexChanged += new System.EventHandler(this.cboFractalType_SelectedIndexChanged);
            // 
            // juliaControl
            // 
            this.juliaControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.juliaControl.Location = new System.Drawing.Point(0, 27);
            this.juliaControl.Name = "juliaControl";
            this.juliaControl.Size = new System.Drawing.Size(180, 210);
            this.juliaControl.TabIndex = 0;
            this.toolTip1.SetToolTip(this.juliaControl, "Detailed settings for a Julia Set can be entered here");
            // 
            // mandelbrotControl
            // 
            this.mandelbrotControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mandelbrotControl.Location = new System.Drawing.Point(0, 27);
            this.mandelbrotControl.Name = "mandelbrotControl";
            this.mandelbrotControl.Size = new System.Drawing.Size(180, 210);
            this.mandelbrotControl.TabIndex = 2;
            this.toolTip1.SetToolTip(this.mandelbrotControl, "Detailed settings for the Mandelbrot Set can be entered here");
            // 
            // SelectFractalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboFractalType);
            this.Controls.Add(this.juliaControl);
            this.Controls.Add(this.mandelbrotControl);
            this.MaximumSize = new System.Drawing.Size(180, 240);
            this.MinimumSize = new System.Drawing.Size(180, 240);
            this.Name = "SelectFractalControl";
            this.Size = new System.Drawing.Size(180, 240);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboFractalType;
        private JuliaControl juliaControl;
        private MandelbrotControl mandelbrotControl;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
