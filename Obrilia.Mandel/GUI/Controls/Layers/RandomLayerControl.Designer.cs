using System.Windows.Forms;
using Obrilia.Mandel.Properties;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
	partial class RandomLayerControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.rngParam1 = new RangeSelector();
			this.lblParam1 = new System.Windows.Forms.Label();
			this.btnResetParam1 = new System.Windows.Forms.Button();
			this.btnResetParam2 = new System.Windows.Forms.Button();
			this.lblParam2 = new System.Windows.Forms.Label();
			this.rngParam2 = new RangeSelector();
			this.btnResetParam3 = new System.Windows.Forms.Button();
			this.lblParam3 = new System.Windows.Forms.Label();
			this.rngParam3 = new RangeSelector();
			this.btnResetWidth = new System.Windows.Forms.Button();
			this.rngWidth = new RangeSelector();
			this.pbxThumbnail = new System.Windows.Forms.PictureBox();
			this.btnRegenerate = new System.Windows.Forms.Button();
			this.chkSync = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).BeginInit();
			this.SuspendLayout();
			// 
			// rngParam1
			// 
			this.rngParam1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rngParam1.Location = new System.Drawing.Point(27, 7);
			this.rngParam1.Name = "rngParam1";
			this.rngParam1.Size = new System.Drawing.Size(138, 20);
			this.rngParam1.TabIndex = 1;
			this.rngParam1.ValuesChanged += new System.EventHandler(this.rngParam1_ValuesChanged);
			// 
			// lblParam1
			// 
			this.lblParam1.AutoSize = true;
			this.lblParam1.Location = new System.Drawing.Point(3, 10);
			this.lblParam1.Name = "lblParam1";
			this.lblParam1.Size = new System.Drawing.Size(17, 13);
			this.lblParam1.TabIndex = 2;
			this.lblParam1.Text = "A:";
			// 
			// btnResetParam1
			// 
			this.btnResetParam1.Image = Obrilia.Mandel.Properties.Resources.btnsml_Cancel;
			this.btnResetParam1.Location = new System.Drawing.Point(175, 7);
			this.btnResetParam1.Name = "btnResetParam1";
			this.btnResetParam1.Size = new System.Drawing.Size(20, 20);
			this.btnResetParam1.TabIndex = 3;
			this.btnResetParam1.UseVisualStyleBackColor = true;
			this.btnResetParam1.Click += new System.EventHandler(this.btnResetParam1_Click);
			// 
			// btnResetParam2
			// 
			this.btnResetParam2.Image = Obrilia.Mandel.Properties.Resources.btnsml_Cancel;
			this.btnResetParam2.Location = new System.Drawing.Point(175, 33);
			this.btnResetParam2.Name = "btnResetParam2";
			this.btnResetParam2.Size = new System.Drawing.Size(20, 20);
			this.btnResetParam2.TabIndex = 6;
			this.btnResetParam2.UseVisualStyleBackColor = true;
			this.btnResetParam2.Click += new System.EventHandler(this.btnResetParam2_Click);
			// 
			// lblParam2
			// 
			this.lblParam2.AutoSize = true;
			this.lblParam2.Location = new System.Drawing.Point(3, 36);
			this.lblParam2.Name = "lblParam2";
			this.lblParam2.Size = new System.Drawing.Size(17, 13);
			this.lblParam2.TabIndex = 5;
			this.lblParam2.Text = "B:";
			// 
			// rngParam2
			// 
			this.rngParam2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rngParam2.Location = new System.Drawing.Point(27, 33);
			this.rngParam2.Name = "rngParam2";
			this.rngParam2.Size = new System.Drawing.Size(138, 20);
			this.rngParam2.TabIndex = 4;
			this.rngParam2.ValuesChanged += new System.EventHandler(this.rngParam2_ValuesChanged);
			// 
			// btnResetParam3
			// 
			this.btnResetParam3.Image = Obrilia.Mandel.Properties.Resources.btnsml_Cancel;
			this.btnResetParam3.Location = new System.Drawing.Point(175, 59);
			this.btnResetParam3.Name = "btnResetParam3";
			this.btnResetParam3.Size = new System.Drawing.Size(20, 20);
			this.btnResetParam3.TabIndex = 9;
			this.btnResetParam3.UseVisualStyleBackColor = true;
			this.btnResetParam3.Click += new System.EventHandler(this.btnResetParam3_Click);
			// 
			// lblParam3
			// 
			this.lblParam3.AutoSize = true;
			this.lblParam3.Location = new System.Drawing.Point(3, 62);
			this.lblParam3.Name = "lblParam3";
			this.lblParam3.Size = new System.Drawing.Size(17, 13);
			this.lblParam3.TabIndex = 8;
			this.lblParam3.Text = "C:";
			// 
			// rngParam3
			// 
			this.rngParam3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rngParam3.Location = new System.Drawing.Point(27, 59);
			this.rngParam3.Name = "rngParam3";
			this.rngParam3.Size = new System.Drawing.Size(138, 20);
			this.rngParam3.TabIndex = 7;
			this.rngParam3.ValuesChanged += new System.EventHandler(this.rngParam3_ValuesChanged);
			// 
			// btnResetWidth
			// 
			this.btnResetWidth.Image = Obrilia.Mandel.Properties.Resources.btnsml_Cancel;
			this.btnResetWidth.Location = new System.Drawing.Point(175, 85);
			this.btnResetWidth.Name = "btnResetWidth";
			this.btnResetWidth.Size = new System.Drawing.Size(20, 20);
			this.btnResetWidth.TabIndex = 12;
			this.toolTip1.SetToolTip(this.btnResetWidth, "Reset the eligible range of cycle rates to the default,\r\nwhich is for all values " +
					"to be allowed.\r\n");
			this.btnResetWidth.UseVisualStyleBackColor = true;
			this.btnResetWidth.Click += new System.EventHandler(this.btnResetWidth_Click);
			// 
			// rngWidth
			// 
			this.rngWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rngWidth.Location = new System.Drawing.Point(27, 85);
			this.rngWidth.Name = "rngWidth";
			this.rngWidth.Size = new System.Drawing.Size(138, 20);
			this.rngWidth.TabIndex = 10;
			this.rngWidth.ValuesChanged += new System.EventHandler(this.rngWidth_ValuesChanged);
			// 
			// pbxThumbnail
			// 
			this.pbxThumbnail.Location = new System.Drawing.Point(6, 116);
			this.pbxThumbnail.Name = "pbxThumbnail";
			this.pbxThumbnail.Size = new System.Drawing.Size(158, 23);
			this.pbxThumbnail.TabIndex = 13;
			this.pbxThumbnail.TabStop = false;
			this.toolTip1.SetToolTip(this.pbxThumbnail, "A preview of the colour pattern that has been randomly selected.");
			// 
			// btnRegenerate
			// 
			this.btnRegenerate.Image = Obrilia.Mandel.Properties.Resources.btn_Refresh;
			this.btnRegenerate.Location = new System.Drawing.Point(172, 116);
			this.btnRegenerate.Name = "btnRegenerate";
			this.btnRegenerate.Size = new System.Drawing.Size(23, 23);
			this.btnRegenerate.TabIndex = 14;
			this.toolTip1.SetToolTip(this.btnRegenerate, "Refresh.\r\nClicking this button selects a different set of Random\r\nvalues for Hue, " +
					"Saturation, and Brightness, subject to\r\nthe same constraints.");
			this.btnRegenerate.UseVisualStyleBackColor = true;
			this.btnRegenerate.Click += new System.EventHandler(this.btnRegenerate_Click);
			// 
			// chkSync
			// 
			this.chkSync.AutoSize = true;
			this.chkSync.Location = new System.Drawing.Point(6, 88);
			this.chkSync.Name = "chkSync";
			this.chkSync.Size = new System.Drawing.Size(15, 14);
			this.chkSync.TabIndex = 15;
			this.chkSync.UseVisualStyleBackColor = true;
			this.chkSync.CheckedChanged += new System.EventHandler(this.chkSync_CheckedChanged);
			// 
			// RandomLayerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkSync);
			this.Controls.Add(this.btnRegenerate);
			this.Controls.Add(this.pbxThumbnail);
			this.Controls.Add(this.btnResetWidth);
			this.Controls.Add(this.rngWidth);
			this.Controls.Add(this.btnResetParam3);
			this.Controls.Add(this.lblParam3);
			this.Controls.Add(this.rngParam3);
			this.Controls.Add(this.btnResetParam2);
			this.Controls.Add(this.lblParam2);
			this.Controls.Add(this.rngParam2);
			this.Controls.Add(this.btnResetParam1);
			this.Controls.Add(this.lblParam1);
			this.Controls.Add(this.rngParam1);
			this.Name = "RandomLayerControl";
			this.Size = new System.Drawing.Size(200, 150);
			((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private RangeSelector rngParam1;
		private Label lblParam1;
		private Button btnResetParam1;
		private Button btnResetParam2;
		private Label lblParam2;
		private RangeSelector rngParam2;
		private Button btnResetParam3;
		private Label lblParam3;
		private RangeSelector rngParam3;
		private Button btnResetWidth;
		private RangeSelector rngWidth;
		private PictureBox pbxThumbnail;
		private Button btnRegenerate;
		private CheckBox chkSync;
		private ToolTip toolTip1;
	}
}
