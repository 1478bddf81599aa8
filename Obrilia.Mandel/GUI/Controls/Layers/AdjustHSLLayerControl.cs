/*
 * Lets the user shift one AdjustHSLLayer's hue, saturation and brightness with three sliders, and
 * shows a gradient preview of the result. Binding a layer through BoundLayer subscribes to its
 * Changed event and copies its three values onto the sliders. Moving a slider writes the value
 * back to the layer. The isUpdating flag separates these two directions. ReleaseResources or
 * rebinding detaches the handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
    /// <summary>
    /// Editor panel that shifts a bound AdjustHSLLayer's hue, saturation and brightness with three
    /// sliders and shows a gradient preview.
    /// </summary>
    class AdjustHSLLayerControl : LayerControl
    {
        /// <summary>
        /// Stays null until a layer is bound and again after ReleaseResources, so every slider
        /// handler checks it first.
        /// </summary>
        AdjustHSLLayer layer;
        /// <summary>
        /// True only while UpdateDisplay is pushing layer values onto the sliders.
        /// </summary>
        bool isUpdating;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pbxThumbnail;
        private TrackBar tbarHue;
        private TrackBar tbarSat;
        private TrackBar tbarBright;
        private Label label1;
        private Label label2;
        private Label label3;

        public AdjustHSLLayerControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

        }
  
        internal override Mandel.Engine.ColourMaps.Layer BoundLayer
        {
            get { return layer; }
            set
            {
                if (value != null && !(value is AdjustHSLLayer))
                    throw new InvalidCastException(
                        "A AdjustHSLLayerControl can only accept layers that are instances of AdjustHSLLayer");

                // Detach from the previous layer so its changes no longer redraw this control.
                if (layer != null) layer.Changed -= layer_Changed;

                layer = (AdjustHSLLayer) value;
                // When null is bound, the sliders and preview keep their last values and no
                // handler is attached.
                if (layer == null) return;
                pbxThumbnail.Image = layer.GetThumbnail(360, 5);

                // Subscribing after the assignment means layer_Changed always reads the layer now
                // bound.
                layer.Changed += layer_Changed;
                UpdateDisplay();
            }
        }

        private void layer_Changed(object source, LayerChangedEventArgs args)
        {
            // Only DetailChanged refreshes the sliders and preview; other reasons leave the
            // display as it is.
            if (args.Reason == LayerChangedReason.DetailChanged) UpdateDisplay();
        }

        /// <summary>
        /// Needs a non-null layer; both callers only reach it with one bound.
        /// </summary>
        private void UpdateDisplay()
        {
            // Setting the slider values below raises ValueChanged, and the flag stops those
            // handlers from writing the same values back into the layer.
            isUpdating = true;

            // Redraw the preview using the current colour gradient;
            pbxThumbnail.Image = layer.GetThumbnail(400, 5);

            // The sliders run from -50 to 50 and the layer values are offset by 50, so a layer
            // value of 50 puts the slider at its centre, 0.
            tbarBright.Value = layer.BrightnessAdjust - 50;
            tbarSat.Value = layer.SaturationAdjust - 50;
            // A TrackBar throws ArgumentOutOfRangeException for values outside -50..50, so each
            // layer value must lie within 0..100. For example, HueAdjust 80 puts the slider at 30.
            tbarHue.Value = layer.HueAdjust - 50;

            isUpdating = false;
        }

        /// <summary>
        /// Detaching the handler means the layer no longer calls back into this control.
        /// </summary>
        public void ReleaseResources()
        {
            if (layer != null) layer.Changed -= layer_Changed;
            // After this, BoundLayer returns null and slider moves no longer reach any layer.
            layer = null;
        }

        private void tbarHue_ValueChanged(object sender, EventArgs e)
        {
            // Reverses the offset: slider -50 gives 0 and slider 50 gives 100.
            if (layer != null & !isUpdating) layer.HueAdjust = tbarHue.Value + 50;
        }
        private void tbarSat_ValueChanged(object sender, EventArgs e)
        {
            // A slider at 10 sets SaturationAdjust to 60.
            if (layer != null & !isUpdating) layer.SaturationAdjust = tbarSat.Value + 50;
        }
        private void tbarBright_ValueChanged(object sender, EventArgs e)
        {
            if (layer != null & !isUpdating) layer.BrightnessAdjust = tbarBright.Value + 50;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container, which holds the tooltip, is released here; the layer
            // subscription is removed by ReleaseResources or by binding another layer.
            if (disposing && components != null)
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
            this.pbxThumbnail = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbarHue = new System.Windows.Forms.TrackBar();
            this.tbarSat = new System.Windows.Forms.TrackBar();
            this.tbarBright = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarHue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarSat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarBright)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxThumbnail
            // 
            this.pbxThumbnail.Location = new System.Drawing.Point(23, 125);
            this.pbxThumbnail.Name = "pbxThumbnail";
            this.pbxThumbnail.Size = new System.Drawing.Size(154, 24);
            this.pbxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxThumbnail.TabIndex = 2;
            this.pbxThumbnail.TabStop = false;
            this.toolTip1.SetToolTip(this.pbxThumbnail, "Preview the colour gradient here");
            // 
            // tbarHue
            // 
            this.tbarHue.LargeChange = 20;
            this.tbarHue.Location = new System.Drawing.Point(50, 0);
            this.tbarHue.Maximum = 50;
            this.tbarHue.Minimum = -50;
            this.tbarHue.Name = "tbarHue";
            this.tbarHue.Size = new System.Drawing.Size(150, 45);
            this.tbarHue.SmallChange = 5;
            this.tbarHue.TabIndex = 1;
            this.tbarHue.TickFrequency = 10;
            this.tbarHue.ValueChanged += new System.EventHandler(this.tbarHue_ValueChanged);
            // 
            // tbarSat
            // 
            this.tbarSat.LargeChange = 20;
            this.tbarSat.Location = new System.Drawing.Point(50, 37);
            this.tbarSat.Maximum = 50;
            this.tbarSat.Minimum = -50;
            this.tbarSat.Name = "tbarSat";
            this.tbarSat.Size = new System.Drawing.Size(150, 45);
            this.tbarSat.SmallChange = 5;
            this.tbarSat.TabIndex = 3;
            this.tbarSat.TickFrequency = 10;
            this.tbarSat.ValueChanged += new System.EventHandler(this.tbarSat_ValueChanged);
            // 
            // tbarBright
            // 
            this.tbarBright.LargeChange = 20;
            this.tbarBright.Location = new System.Drawing.Point(50, 74);
            this.tbarBright.Maximum = 50;
            this.tbarBright.Minimum = -50;
            this.tbarBright.Name = "tbarBright";
            this.tbarBright.Size = new System.Drawing.Size(150, 45);
            this.tbarBright.SmallChange = 5;
            this.tbarBright.TabIndex = 5;
            this.tbarBright.TickFrequency = 10;
            this.tbarBright.ValueChanged += new System.EventHandler(this.tbarBright_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Hue:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Sat:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Bright:";
            // 
            // AdjustHSLLayerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbarBright);
            this.Controls.Add(this.tbarSat);
            this.Controls.Add(this.tbarHue);
            this.Controls.Add(this.pbxThumbnail);
            this.Name = "AdjustHSLLayerControl";
            this.Size = new System.Drawing.Size(200, 150);
            ((System.ComponentModel.ISupportInitialize)(this.pbxThumbnail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarHue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarSat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarBright)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
