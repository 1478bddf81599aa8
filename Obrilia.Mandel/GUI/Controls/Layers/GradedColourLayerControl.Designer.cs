namespace Obrilia.Mandel.GUI.Controls.Layers
{
   partial class GradedColourLayerControl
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
         this.components = new System.ComponentModel.Container();
         this.colorPanelMin = new Obrilia.Basics.Controls.ColorPanel();
         this.colorPanelMax = new Obrilia.Basics.Controls.ColorPanel();
         this.pbxThumbnail = new System.Windows.Forms.PictureBox();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).BeginInit();
         this.SuspendLayout();
         // 
         // colorPanelMin
         // 
         this.colorPanelMin.ColorValue = System.Drawing.Color.Empty;
         this.colorPanelMin.DialogBox = null;
         this.colorPanelMin.IsReadOnly = false;
         this.colorPanelMin.Location = new System.Drawing.Point(3, 3);
         this.colorPanelMin.Name = "colorPanelMin";
         this.colorPanelMin.Size = new System.Drawing.Size(40, 40);
         this.colorPanelMin.TabIndex = 0;
         this.toolTip1.SetToolTip(this.colorPanelMin, "Sets the colour at one end of the colour gradient");
         this.colorPanelMin.ColorValueChanged += new Obrilia.Basics.Controls.ColorValueChangedEventHandler(this.colorPanelMin_ColorValueChanged);
         // 
         // colorPanelMax
         // 
         this.colorPanelMax.ColorValue = System.Drawing.Color.Empty;
         this.colorPanelMax.DialogBox = null;
         this.colorPanelMax.IsReadOnly = false;
         this.colorPanelMax.Location = new System.Drawing.Point(157, 3);
         this.colorPanelMax.Name = "colorPanelMax";
         this.colorPanelMax.Size = new System.Drawing.Size(40, 40);
         this.colorPanelMax.TabIndex = 1;
         this.toolTip1.SetToolTip(this.colorPanelMax, "Sets the colour at one end of the colour gradient");
         this.colorPanelMax.ColorValueChanged += new Obrilia.Basics.Controls.ColorValueChangedEventHandler(this.colorPanelMax_ColorValueChanged);
         // 
         // pbxThumbnail
         // 
         this.pbxThumbnail.Location = new System.Drawing.Point(23, 60);
         this.pbxThumbnail.Name = "pbxThumbnail";
         this.pbxThumbnail.Size = new System.Drawing.Size(154, 24);
         this.pbxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.pbxThumbnail.TabIndex = 2;
         this.pbxThumbnail.TabStop = false;
         this.toolTip1.SetToolTip(this.pbxThumbnail, "Preview the colour gradient here");
         // 
         // GradedColourLayerControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.pbxThumbnail);
         this.Controls.Add(this.colorPanelMax);
         this.Controls.Add(this.colorPanelMin);
         this.Name = "GradedColourLayerControl";
         this.Size = new System.Drawing.Size(200, 150);
         ((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private Obrilia.Basics.Controls.ColorPanel colorPanelMin;
      private Obrilia.Basics.Controls.ColorPanel colorPanelMax;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.PictureBox pbxThumbnail;
   }
}
