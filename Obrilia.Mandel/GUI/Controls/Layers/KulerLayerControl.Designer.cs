namespace Obrilia.Mandel.GUI.Controls.Layers
{
   partial class KulerLayerControl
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

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.kspPreviewSwatch = new KulerSwatchPreview();
         this.ntbxWidth = new Basics.Controls.NumericTextBox();
         this.tbarFeather = new System.Windows.Forms.TrackBar();
         this.pbxPreview = new System.Windows.Forms.PictureBox();
         this.btnEdit = new System.Windows.Forms.Button();
         this.lblThemeName = new System.Windows.Forms.Label();
         this.pictureBox2 = new System.Windows.Forms.PictureBox();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.lblThemeId = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.tbarFeather)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // kspPreviewSwatch
         // 
         this.kspPreviewSwatch.BackColor = System.Drawing.SystemColors.Control;
         this.kspPreviewSwatch.Location = new System.Drawing.Point(92, 11);
         this.kspPreviewSwatch.Name = "kspPreviewSwatch";
         this.kspPreviewSwatch.Size = new System.Drawing.Size(96, 22);
         this.kspPreviewSwatch.TabIndex = 0;
         // 
         // ntbxWidth
         // 
         this.ntbxWidth.AllowCommas = false;
         this.ntbxWidth.AllowNull = true;
         this.ntbxWidth.Location = new System.Drawing.Point(55, 58);
         this.ntbxWidth.Name = "ntbxWidth";
         this.ntbxWidth.NumericValue = 0D;
         this.ntbxWidth.Size = new System.Drawing.Size(34, 20);
         this.ntbxWidth.TabIndex = 1;
         this.ntbxWidth.Text = "999";
         this.ntbxWidth.TextBoxType = Obrilia.Basics.Controls.NumericTextBox.NumericTextBoxType.Integer;
         this.ntbxWidth.NumericValueChanged += new System.EventHandler(this.ntbxWidth_NumericValueChanged);
         // 
         // tbarFeather
         // 
         this.tbarFeather.LargeChange = 10;
         this.tbarFeather.Location = new System.Drawing.Point(55, 84);
         this.tbarFeather.Maximum = 100;
         this.tbarFeather.Name = "tbarFeather";
         this.tbarFeather.Size = new System.Drawing.Size(142, 45);
         this.tbarFeather.TabIndex = 2;
         this.tbarFeather.TickFrequency = 10;
         this.tbarFeather.ValueChanged += new System.EventHandler(this.tbarFeather_ValueChanged);
         // 
         // pbxPreview
         // 
         this.pbxPreview.Location = new System.Drawing.Point(3, 117);
         this.pbxPreview.Name = "pbxPreview";
         this.pbxPreview.Size = new System.Drawing.Size(170, 30);
         this.pbxPreview.TabIndex = 3;
         this.pbxPreview.TabStop = false;
         // 
         // btnEdit
         // 
         this.btnEdit.Enabled = true;
         this.btnEdit.Location = new System.Drawing.Point(107, 58);
         this.btnEdit.Name = "btnEdit";
         this.btnEdit.Size = new System.Drawing.Size(90, 24);
         this.btnEdit.TabIndex = 4;
         this.btnEdit.Text = "Change Theme";
         this.btnEdit.UseVisualStyleBackColor = true;
         this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
         // 
         // lblThemeName
         // 
         this.lblThemeName.AutoEllipsis = true;
         this.lblThemeName.Location = new System.Drawing.Point(6, 36);
         this.lblThemeName.Name = "lblThemeName";
         this.lblThemeName.Size = new System.Drawing.Size(182, 13);
         this.lblThemeName.TabIndex = 5;
         this.lblThemeName.Text = "(Mandelbrot Explorer)";
         // 
         // pictureBox2
         // 
         this.pictureBox2.BackgroundImage = global::Obrilia.Mandel.Properties.Resources.KulerSmall;
         this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this.pictureBox2.Location = new System.Drawing.Point(179, 129);
         this.pictureBox2.Name = "pictureBox2";
         this.pictureBox2.Size = new System.Drawing.Size(18, 18);
         this.pictureBox2.TabIndex = 6;
         this.pictureBox2.TabStop = false;
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.lblThemeId);
         this.groupBox1.Controls.Add(this.lblThemeName);
         this.groupBox1.Controls.Add(this.kspPreviewSwatch);
         this.groupBox1.Location = new System.Drawing.Point(3, 3);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(194, 50);
         this.groupBox1.TabIndex = 7;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "Theme";
         // 
         // lblThemeId
         // 
         this.lblThemeId.AutoEllipsis = true;
         this.lblThemeId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblThemeId.Location = new System.Drawing.Point(6, 16);
         this.lblThemeId.Name = "lblThemeId";
         this.lblThemeId.Size = new System.Drawing.Size(80, 13);
         this.lblThemeId.TabIndex = 6;
         this.lblThemeId.Text = "(98989898)";
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(3, 61);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(35, 13);
         this.label2.TabIndex = 8;
         this.label2.Text = "Width";
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(3, 86);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(43, 13);
         this.label3.TabIndex = 9;
         this.label3.Text = "Feather";
         // 
         // KulerLayerControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.label3);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.pbxPreview);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.pictureBox2);
         this.Controls.Add(this.btnEdit);
         this.Controls.Add(this.tbarFeather);
         this.Controls.Add(this.ntbxWidth);
         this.Name = "KulerLayerControl";
         this.Size = new System.Drawing.Size(200, 150);
         ((System.ComponentModel.ISupportInitialize)(this.tbarFeather)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
         this.groupBox1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private Basics.Controls.NumericTextBox ntbxWidth;
      private KulerSwatchPreview kspPreviewSwatch;
      private System.Windows.Forms.TrackBar tbarFeather;
      private System.Windows.Forms.PictureBox pbxPreview;
      private System.Windows.Forms.Button btnEdit;
      private System.Windows.Forms.Label lblThemeName;
      private System.Windows.Forms.PictureBox pictureBox2;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label lblThemeId;
   }
}
