using Obrilia.Basics.Controls;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
	partial class SingleColourLayerControl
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
			this.colourPanel = new ColorPanel();
			this.lblColour = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// colourPanel
			// 
			this.colourPanel.ColorValue = System.Drawing.Color.Empty;
			this.colourPanel.DialogBox = null;
			this.colourPanel.Location = new System.Drawing.Point(49, 3);
			this.colourPanel.Name = "colourPanel";
			this.colourPanel.Size = new System.Drawing.Size(48, 48);
			this.colourPanel.TabIndex = 0;
			this.colourPanel.ColorValueChanged += new Obrilia.Basics.Controls.ColorValueChangedEventHandler(this.colourPanel_ColorValueChanged);
			// 
			// lblColour
			// 
			this.lblColour.AutoSize = true;
			this.lblColour.Location = new System.Drawing.Point(3, 21);
			this.lblColour.Name = "lblColour";
			this.lblColour.Size = new System.Drawing.Size(40, 13);
			this.lblColour.TabIndex = 1;
			this.lblColour.Text = "Colour:";
			// 
			// SingleColourLayerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblColour);
			this.Controls.Add(this.colourPanel);
			this.Name = "SingleColourLayerControl";
			this.Size = new System.Drawing.Size(150, 55);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ColorPanel colourPanel;
		private System.Windows.Forms.Label lblColour;
	}
}
