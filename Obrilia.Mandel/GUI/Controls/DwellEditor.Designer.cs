namespace Obrilia.Mandel.GUI.Controls {
    partial class DwellEditor {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cboSetTo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxValue = new Obrilia.Basics.Controls.NumericTextBox();
            this.SuspendLayout();
            // 
            // cboSetTo
            // 
            this.cboSetTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSetTo.FormattingEnabled = true;
            this.cboSetTo.Items.AddRange(new object[] {
            "Numeric Value",
            "Edge of Fractal",
            "Inside Fractal"});
            this.cboSetTo.Location = new System.Drawing.Point(52, 3);
            this.cboSetTo.Name = "cboSetTo";
            this.cboSetTo.Size = new System.Drawing.Size(135, 21);
            this.cboSetTo.TabIndex = 0;
            this.cboSetTo.SelectedIndexChanged += new System.EventHandler(this.cboSetTo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Set to:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Value:";
            // 
            // tbxValue
            // 
            this.tbxValue.AllowCommas = false;
            this.tbxValue.AllowNull = true;
            this.tbxValue.Location = new System.Drawing.Point(52, 30);
            this.tbxValue.Name = "tbxValue";
            this.tbxValue.NumericValue = 0D;
            this.tbxValue.Size = new System.Drawing.Size(136, 20);
            this.tbxValue.TabIndex = 3;
            this.tbxValue.TextBoxType = default(Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType);
            this.tbxValue.Leave += new System.EventHandler(this.tbxValue_Leave);
            // 
            // DwellEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbxValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboSetTo);
            this.Name = "DwellEditor";
            this.Size = new System.Drawing.Size(190, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cboSetTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Obrilia.Basics.Controls.NumericTextBox tbxValue;
    }
}
