/*
 * Provides a small tool-window dialog for editing one colour layer. The caller creates the form
 * and then calls SetLayer, which binds the minimum and maximum dwell editors to the layer through
 * link objects. SetLayer then fills the detail panel with the control that
 * LayerInformation.AllLayers registers for the layer's type, or with a label if no entry matches.
 * A zero-size button acts as the form's CancelButton, so Escape closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.GUI.Controls;
using System.Resources;
using Obrilia.Mandel.App;

namespace Obrilia.Mandel.GUI
{
	internal class EditLayer : System.Windows.Forms.Form
	{
        private Layer layer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel layerDetailPanel;
        private Button btnHiddenCancel;
        private GroupBox groupBox2;
        private DwellEditor maxDwellEditor;
        private GroupBox groupBox1;
        private DwellEditor minDwellEditor;
        private HelpProvider helpProvider1;

		internal EditLayer()
		{
			InitializeComponent();
            // helpProvider1 only exists after InitializeComponent, so the help namespace and
            // keyword must be set after that call.
            helpProvider1.HelpNamespace = Properties.Resources.HelpURL;
            helpProvider1.SetHelpKeyword(this, Properties.Resources.EditLayerHelp);
		}

	    /// <summary>
	    /// Each call replaces the bound layer and rebuilds the detail panel, disposing whatever
	    /// control the previous call added.
	    /// </summary>
	    internal void SetLayer(Layer newValue)
		{
	    	// Set the private variable and fill in the fields in the dialog as well as those specific to the
	    	// type of layer
			layer = newValue;

            // Bind the dwells
            DwellControlLayerLink min = new DwellControlLayerLink();
            min.WhichDwell = DwellControlLayerLink.MaxMin.Min;
            min.DwellControl = minDwellEditor;
            min.Layer = layer;

            DwellControlLayerLink max = new DwellControlLayerLink();
            max.WhichDwell = DwellControlLayerLink.MaxMin.Max;
            max.DwellControl = maxDwellEditor;
            max.Layer = layer;

            // Clear the panel
            while (layerDetailPanel.Controls.Count > 0)
            {
                // Always take index 0, because each removal shifts the rest down; the loop ends
                // once the collection is empty.
                Control c = layerDetailPanel.Controls[0];
                layerDetailPanel.Controls.Remove(c);
                c.Dispose();
            }

            // Go through ones I know about
            LayerInformation[] allLayers = LayerInformation.AllLayers;
            Boolean found = false;
            // Matching compares the layer's namespace-qualified type name with LayerClass and
            // stops at the first hit, so later duplicate entries are ignored.
            for (int i = 0; i < allLayers.Length && !found; ++i)
            {
                if (layer.GetType().ToString() == allLayers[i].LayerClass)
                {
                    found = true;
                    LayerControl lc = allLayers[i].getNewControl();
                    lc.BoundLayer = layer;
                    layerDetailPanel.Controls.Add(lc);
                }
            }

            // Return not found message if required
            if (found == false)
            {
                System.Windows.Forms.Label labelNotFound = new System.Windows.Forms.Label();
                labelNotFound.Text = "Details Not Editable";
                // Centres the label: with the 200x151 panel and a default 100x23 label, the
                // location is (50, 64).
                labelNotFound.Location = new System.Drawing.Point((layerDetailPanel.Width - labelNotFound.Width) / 2, (layerDetailPanel.Height - labelNotFound.Height) / 2);

                layerDetailPanel.Controls.Add(labelNotFound);
            }
		}
        private void btnHiddenCancel_Click(object sender, EventArgs e)
        {
            // Close to cancel changes
            this.Close();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.layerDetailPanel = new System.Windows.Forms.Panel();
            this.btnHiddenCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.maxDwellEditor = new Obrilia.Mandel.GUI.Controls.DwellEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.minDwellEditor = new Obrilia.Mandel.GUI.Controls.DwellEditor();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // layerDetailPanel
            // 
            this.layerDetailPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layerDetailPanel.AutoScroll = true;
            this.layerDetailPanel.Location = new System.Drawing.Point(12, 164);
            this.layerDetailPanel.Name = "layerDetailPanel";
            this.layerDetailPanel.Size = new System.Drawing.Size(200, 151);
            this.layerDetailPanel.TabIndex = 13;
            // 
            // btnHiddenCancel
            // 
            this.btnHiddenCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnHiddenCancel.Location = new System.Drawing.Point(173, 8);
            this.btnHiddenCancel.Name = "btnHiddenCancel";
            this.btnHiddenCancel.Size = new System.Drawing.Size(0, 0);
            this.btnHiddenCancel.TabIndex = 14;
            this.btnHiddenCancel.Text = "button1";
            this.btnHiddenCancel.UseVisualStyleBackColor = true;
            this.btnHiddenCancel.Click += new System.EventHandler(this.btnHiddenCancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.maxDwellEditor);
            this.groupBox2.Location = new System.Drawing.Point(12, 86);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(198, 75);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Maximum Dwell for Layer:";
            // 
            // maxDwellEditor
            // 
            this.maxDwellEditor.Location = new System.Drawing.Point(2, 20);
            this.maxDwellEditor.Name = "maxDwellEditor";
            this.maxDwellEditor.Size = new System.Drawing.Size(190, 52);
            this.maxDwellEditor.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.minDwellEditor);
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(198, 75);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Minimum Dwell for Layer:";
            // 
            // minDwellEditor
            // 
            this.minDwellEditor.Location = new System.Drawing.Point(2, 20);
            this.minDwellEditor.Name = "minDwellEditor";
            this.minDwellEditor.Size = new System.Drawing.Size(190, 52);
            this.minDwellEditor.TabIndex = 6;
            // 
            // EditLayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnHiddenCancel;
            this.ClientSize = new System.Drawing.Size(222, 316);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHiddenCancel);
            this.Controls.Add(this.layerDetailPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "EditLayer";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Edit Colour Layer";
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
