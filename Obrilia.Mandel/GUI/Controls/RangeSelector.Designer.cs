namespace Obrilia.Mandel.GUI.Controls
{
    partial class RangeSelector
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RangeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RangeSelector";
            this.Size = new System.Drawing.Size(120, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RangeSelector_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RangeSelector_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
