namespace Obrilia.Mandel.GUI.Controls
{
    partial class QuadrilateralControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblMinX = new System.Windows.Forms.Label();
            this.lblMinY = new System.Windows.Forms.Label();
            this.lblMaxX = new System.Windows.Forms.Label();
            this.lblMaxY = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblRes = new System.Windows.Forms.Label();
            this.lblMagn = new System.Windows.Forms.Label();
            this.btnEditRes = new System.Windows.Forms.Button();
            this.chkXLinked = new System.Windows.Forms.CheckBox();
            this.chkYLinked = new System.Windows.Forms.CheckBox();
            this.lblXBrace = new System.Windows.Forms.Label();
            this.lblYBrace = new System.Windows.Forms.Label();
            this.btnStartEdit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnRedo = new System.Windows.Forms.Button();
            this.btnUndo = new System.Windows.Forms.Button();
            this.tbxMagn = new Obrilia.Basics.Controls.NumericTextBox();
            this.tbxMaxY = new Obrilia.Basics.Controls.NumericTextBox();
            this.tbxMinY = new Obrilia.Basics.Controls.NumericTextBox();
            this.tbxMaxX = new Obrilia.Basics.Controls.NumericTextBox();
            this.tbxMinX = new Obrilia.Basics.Controls.NumericTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Min X:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Max X:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Min Y:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Max Y:";
            // 
            // lblMinX
            // 
            this.lblMinX.AutoSize = true;
            this.lblMinX.Location = new System.Drawing.Point(46, 6);
            this.lblMinX.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblMinX.Name = "lblMinX";
            this.lblMinX.Size = new System.Drawing.Size(125, 13);
            this.lblMinX.TabIndex = 4;
            // 
            // lblMinY
            // 
            this.lblMinY.AutoSize = true;
            this.lblMinY.Location = new System.Drawing.Point(46, 54);
            this.lblMinY.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblMinY.Name = "lblMinY";
            this.lblMinY.Size = new System.Drawing.Size(125, 13);
            this.lblMinY.TabIndex = 5;
            // 
            // lblMaxX
            // 
            this.lblMaxX.AutoSize = true;
            this.lblMaxX.Location = new System.Drawing.Point(46, 30);
            this.lblMaxX.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblMaxX.Name = "lblMaxX";
            this.lblMaxX.Size = new System.Drawing.Size(125, 13);
            this.lblMaxX.TabIndex = 6;
            // 
            // lblMaxY
            // 
            this.lblMaxY.AutoSize = true;
            this.lblMaxY.Location = new System.Drawing.Point(46, 78);
            this.lblMaxY.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblMaxY.Name = "lblMaxY";
            this.lblMaxY.Size = new System.Drawing.Size(125, 13);
            this.lblMaxY.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Res:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Magn:";
            // 
            // lblRes
            // 
            this.lblRes.AutoSize = true;
            this.lblRes.Location = new System.Drawing.Point(46, 102);
            this.lblRes.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new System.Drawing.Size(100, 13);
            this.lblRes.TabIndex = 10;
            // 
            // lblMagn
            // 
            this.lblMagn.AutoSize = true;
            this.lblMagn.Location = new System.Drawing.Point(46, 126);
            this.lblMagn.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblMagn.Name = "lblMagn";
            this.lblMagn.Size = new System.Drawing.Size(125, 13);
            this.lblMagn.TabIndex = 11;
            // 
            // btnEditRes
            // 
            this.btnEditRes.Location = new System.Drawing.Point(156, 97);
            this.btnEditRes.Name = "btnEditRes";
            this.btnEditRes.Size = new System.Drawing.Size(41, 23);
            this.btnEditRes.TabIndex = 16;
            this.btnEditRes.Text = "Edit";
            this.btnEditRes.UseVisualStyleBackColor = true;
            this.btnEditRes.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // chkXLinked
            // 
            this.chkXLinked.AutoSize = true;
            this.chkXLinked.Checked = true;
            this.chkXLinked.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkXLinked.Location = new System.Drawing.Point(184, 19);
            this.chkXLinked.Name = "chkXLinked";
            this.chkXLinked.Size = new System.Drawing.Size(15, 14);
            this.chkXLinked.TabIndex = 18;
            this.chkXLinked.UseVisualStyleBackColor = true;
            // 
            // chkYLinked
            // 
            this.chkYLinked.AutoSize = true;
            this.chkYLinked.Checked = true;
            this.chkYLinked.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkYLinked.Location = new System.Drawing.Point(184, 67);
            this.chkYLinked.Name = "chkYLinked";
            this.chkYLinked.Size = new System.Drawing.Size(15, 14);
            this.chkYLinked.TabIndex = 19;
            this.chkYLinked.UseVisualStyleBackColor = true;
            // 
            // lblXBrace
            // 
            this.lblXBrace.AutoSize = true;
            this.lblXBrace.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXBrace.Location = new System.Drawing.Point(168, 10);
            this.lblXBrace.Name = "lblXBrace";
            this.lblXBrace.Size = new System.Drawing.Size(19, 25);
            this.lblXBrace.TabIndex = 20;
            this.lblXBrace.Text = "}";
            // 
            // lblYBrace
            // 
            this.lblYBrace.AutoSize = true;
            this.lblYBrace.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblYBrace.Location = new System.Drawing.Point(168, 58);
            this.lblYBrace.Name = "lblYBrace";
            this.lblYBrace.Size = new System.Drawing.Size(19, 25);
            this.lblYBrace.TabIndex = 21;
            this.lblYBrace.Text = "}";
            // 
            // btnStartEdit
            // 
            this.btnStartEdit.Location = new System.Drawing.Point(45, 160);
            this.btnStartEdit.Name = "btnStartEdit";
            this.btnStartEdit.Size = new System.Drawing.Size(110, 23);
            this.btnStartEdit.TabIndex = 22;
            this.btnStartEdit.Text = "Edit these Values";
            this.btnStartEdit.UseVisualStyleBackColor = true;
            this.btnStartEdit.Click += new System.EventHandler(this.btnStartEdit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(20, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 36);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(116, 200);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(64, 36);
            this.btnApply.TabIndex = 26;
            this.btnApply.Text = "Apply 12 Changes";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = global::Obrilia.Mandel.Properties.Resources.btn_Redo;
            this.btnRedo.Location = new System.Drawing.Point(170, 166);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(24, 24);
            this.btnRedo.TabIndex = 25;
            this.btnRedo.UseVisualStyleBackColor = true;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnUndo.Image = global::Obrilia.Mandel.Properties.Resources.btn_Undo;
            this.btnUndo.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnUndo.Location = new System.Drawing.Point(6, 166);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(24, 24);
            this.btnUndo.TabIndex = 23;
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // tbxMagn
            // 
            this.tbxMagn.AllowCommas = true;
            this.tbxMagn.AllowNull = false;
            this.tbxMagn.Location = new System.Drawing.Point(46, 123);
            this.tbxMagn.Name = "tbxMagn";
            this.tbxMagn.NumericValue = 0D;
            this.tbxMagn.Size = new System.Drawing.Size(120, 20);
            this.tbxMagn.TabIndex = 17;
            this.tbxMagn.Text = "0";
            this.tbxMagn.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Decimal;
            this.tbxMagn.NumericValueChanged += new System.EventHandler(this.tbxMagn_NumericValueChanged);
            // 
            // tbxMaxY
            // 
            this.tbxMaxY.AllowCommas = false;
            this.tbxMaxY.AllowNull = false;
            this.tbxMaxY.Location = new System.Drawing.Point(46, 75);
            this.tbxMaxY.Name = "tbxMaxY";
            this.tbxMaxY.NumericValue = 0D;
            this.tbxMaxY.Size = new System.Drawing.Size(120, 20);
            this.tbxMaxY.TabIndex = 15;
            this.tbxMaxY.Text = "0";
            this.tbxMaxY.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Decimal;
            this.tbxMaxY.NumericValueChanged += new System.EventHandler(this.tbxMaxY_NumericValueChanged);
            // 
            // tbxMinY
            // 
            this.tbxMinY.AllowCommas = false;
            this.tbxMinY.AllowNull = false;
            this.tbxMinY.Location = new System.Drawing.Point(46, 51);
            this.tbxMinY.Name = "tbxMinY";
            this.tbxMinY.NumericValue = 0D;
            this.tbxMinY.Size = new System.Drawing.Size(120, 20);
            this.tbxMinY.TabIndex = 14;
            this.tbxMinY.Text = "0";
            this.tbxMinY.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Decimal;
            this.tbxMinY.NumericValueChanged += new System.EventHandler(this.tbxMinY_NumericValueChanged);
            // 
            // tbxMaxX
            // 
            this.tbxMaxX.AllowCommas = false;
            this.tbxMaxX.AllowNull = false;
            this.tbxMaxX.Location = new System.Drawing.Point(46, 27);
            this.tbxMaxX.Name = "tbxMaxX";
            this.tbxMaxX.NumericValue = 0D;
            this.tbxMaxX.Size = new System.Drawing.Size(120, 20);
            this.tbxMaxX.TabIndex = 13;
            this.tbxMaxX.Text = "0";
            this.tbxMaxX.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Decimal;
            this.tbxMaxX.NumericValueChanged += new System.EventHandler(this.tbxMaxX_NumericValueChanged);
            // 
            // tbxMinX
            // 
            this.tbxMinX.AllowCommas = false;
            this.tbxMinX.AllowNull = false;
            this.tbxMinX.Location = new System.Drawing.Point(46, 3);
            this.tbxMinX.Name = "tbxMinX";
            this.tbxMinX.NumericValue = 0D;
            this.tbxMinX.Size = new System.Drawing.Size(120, 20);
            this.tbxMinX.TabIndex = 12;
            this.tbxMinX.Text = "0";
            this.tbxMinX.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Decimal;
            this.tbxMinX.NumericValueChanged += new System.EventHandler(this.tbxMinX_NumericValueChanged);
            // 
            // QuadrilateralControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnStartEdit);
            this.Controls.Add(this.chkYLinked);
            this.Controls.Add(this.chkXLinked);
            this.Controls.Add(this.tbxMagn);
            this.Controls.Add(this.btnEditRes);
            this.Controls.Add(this.tbxMaxY);
            this.Controls.Add(this.tbxMinY);
            this.Controls.Add(this.tbxMaxX);
            this.Controls.Add(this.tbxMinX);
            this.Controls.Add(this.lblMagn);
            this.Controls.Add(this.lblRes);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblMaxY);
            this.Controls.Add(this.lblMaxX);
            this.Controls.Add(this.lblMinY);
            this.Controls.Add(this.lblMinX);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblXBrace);
            this.Controls.Add(this.lblYBrace);
            this.Name = "QuadrilateralControl";
            this.Size = new System.Drawing.Size(200, 240);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMinX;
        private System.Windows.Forms.Label lblMinY;
        private System.Windows.Forms.Label lblMaxX;
        private System.Windows.Forms.Label lblMaxY;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblRes;
        private System.Windows.Forms.Label lblMagn;
        private Obrilia.Basics.Controls.NumericTextBox tbxMinX;
        private Obrilia.Basics.Controls.NumericTextBox tbxMaxX;
        private Obrilia.Basics.Controls.NumericTextBox tbxMinY;
        private Obrilia.Basics.Controls.NumericTextBox tbxMaxY;
        private System.Windows.Forms.Button btnEditRes;
        private Obrilia.Basics.Controls.NumericTextBox tbxMagn;
        private System.Windows.Forms.CheckBox chkXLinked;
        private System.Windows.Forms.CheckBox chkYLinked;
        private System.Windows.Forms.Label lblXBrace;
        private System.Windows.Forms.Label lblYBrace;
        private System.Windows.Forms.Button btnStartEdit;
        private System.Windows.Forms.Button btnUndo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnRedo;
    }
}
