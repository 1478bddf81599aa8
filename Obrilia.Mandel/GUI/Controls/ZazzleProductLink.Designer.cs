namespace Obrilia.Mandel.GUI.Controls
{
    partial class ZazzleProductLink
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lnklblProduct = new System.Windows.Forms.LinkLabel();
            this.lnklblPrice = new System.Windows.Forms.LinkLabel();
            this.lblError = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 150);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // lnklblProduct
            // 
            this.lnklblProduct.AutoSize = true;
            this.lnklblProduct.Location = new System.Drawing.Point(0, 150);
            this.lnklblProduct.MinimumSize = new System.Drawing.Size(150, 0);
            this.lnklblProduct.Name = "lnklblProduct";
            this.lnklblProduct.Size = new System.Drawing.Size(150, 13);
            this.lnklblProduct.TabIndex = 1;
            this.lnklblProduct.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnklblProduct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblProduct_LinkClicked);
            // 
            // lnklblPrice
            // 
            this.lnklblPrice.AutoSize = true;
            this.lnklblPrice.Location = new System.Drawing.Point(0, 167);
            this.lnklblPrice.MinimumSize = new System.Drawing.Size(150, 0);
            this.lnklblPrice.Name = "lnklblPrice";
            this.lnklblPrice.Size = new System.Drawing.Size(150, 13);
            this.lnklblPrice.TabIndex = 2;
            this.lnklblPrice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnklblPrice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblProduct_LinkClicked);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Location = new System.Drawing.Point(0, 62);
            this.lblError.MaximumSize = new System.Drawing.Size(150, 0);
            this.lblError.MinimumSize = new System.Drawing.Size(150, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(150, 13);
            this.lblError.TabIndex = 3;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblError.Visible = false;
            // 
            // ZazzleProductLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lnklblPrice);
            this.Controls.Add(this.lnklblProduct);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ZazzleProductLink";
            this.Size = new System.Drawing.Size(150, 180);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel lnklblProduct;
        private System.Windows.Forms.LinkLabel lnklblPrice;
        private System.Windows.Forms.Label lblError;
    }
}
