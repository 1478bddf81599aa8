/*
 * Edits a banded colour layer through a fixed grid of twelve band slots, a gradient preview and
 * two dwell labels. Each slot raises requests to move, resize, recolour, add, delete or start
 * editing. The handlers turn these into calls on the bound layer and then redraw every slot from
 * the layer's current state. The layer's Changed event triggers the same redraws. BoundLayer must
 * be set before any slot raises a request, because the handlers use the layer without a null
 * check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
    class BandedColourLayerControl : LayerControl
    {
        /// <summary>
        /// The layer that is bound to this control.
        /// </summary>
        BandedColourLayer layer;
        /// <summary>
        /// Slot i always sits at array position i and carries Index i, so handlers can map a sender
        /// straight back to a band index.
        /// </summary>
        ColourBandControl[] bandControls;

        private System.ComponentModel.IContainer components;

        public BandedColourLayerControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            InitializeBandControls();

        }

        private void InitializeBandControls()
        {
            // This count must match the literal 12 used in the refresh and edit-start loops.
            const int bandCount = 12;
            bandControls = new ColourBandControl[bandCount];

            for (var i = 0; i < bandCount; i++)
            {
                // Four slots per row, 50 pixels apart and 42 pixels down a row. For example, i = 5
                // gives col 50 and row 42. The three rows end before the preview at y = 126.
                var col = i % 4 * 50;
                var row = (int)Math.Floor((i/4.0)) * 42;
                var cbc = new ColourBandControl {Index = i, Location = new Point(col, row)};
                // Every slot shares one colour dialog.
                cbc.SetColorDialog(SharedObjects.ColorDialog);
                cbc.MoveDownRequested += cbc_MoveDownRequested;
                cbc.MoveUpRequested += cbc_MoveUpRequested;
                cbc.IncrementWidthRequested += cbc_IncrementWidthRequested;
                cbc.DecrementWidthRequested += cbc_DecrementWidthRequested;
                cbc.NewValuesRequested += cbc_NewValuesRequested;
                cbc.StartEditRequested += cbc_StartEditRequested;
                cbc.DeleteRequested += cbc_DeleteRequested;
                this.Controls.Add(cbc);
                bandControls[i] = cbc;
            }
        }

        private void refreshBandControls()
        {
            // Refresh each of the band controls
            for (var i = 0; i < 12; i++)
            {
                // The three tests are mutually exclusive. With 3 bands, slots 0 to 2 show bands,
                // slot 3 gets SetValues(true), and slots 4 to 11 get SetValues(false). With 12
                // bands, no slot gets SetValues(true).
                if (i < layer.BandCount)
                {
                    // The last two arguments flag the first and last band. For example, with 3
                    // bands slot 0 gets (true, false) and slot 2 gets (false, true).
                    bandControls[i].SetValues(
                        layer.GetBandColor(i),
                        layer.GetBandWidth(i),
                        i == 0,
                        i == (layer.BandCount - 1));
                }
                if (i == layer.BandCount)
                {
                    bandControls[i].SetValues(true);
                }
                if (i > layer.BandCount)
                {
                    bandControls[i].SetValues(false);
                }
            }

            // Redraw the preview using the current colour gradient;
            this.pbxPreview.Image = layer.GetThumbnail(200, 15);
            // The labels are redrawn with the bands, so a detail change also updates the
            // first-cycle end.
            refreshMinMaxDwellControls();
        }
        private void refreshMinMaxDwellControls()
        {
            // An undefined minimum dwell shows as a blank label rather than a number.
            this.lblMinDwell.Text = layer.MinDwell == Dwell.Undefined ? ""
                : layer.MinDwell.ToString();
            this.lblEndOfScale.Text = layer.EndOfFirstCycle.ToString();
        }

        private void cbc_DeleteRequested(object sender, EventArgs e)
        {
            var index = ((ColourBandControl)sender).Index;
            // Remove the requested band
            this.layer.DeleteColourBand(index);
            // Refresh the controls
            refreshBandControls();
        }
        private void cbc_StartEditRequested(object sender, EventArgs e)
        {
            // Disable the other band controls
            // (The curtain will come up another way when this one goes
            // into editing mode)

            var index = ((ColourBandControl)sender).Index;

            // Every other slot is disabled, including empty ones, so only the slot being edited
            // takes input.
            for (var i = 0; i < 12; i++)
                if (i != index) bandControls[i].Disable();
        }

        private void cbc_NewValuesRequested(object o, ColourBandChangedEventArgs args)
        {
            var cbc = (ColourBandControl)o;
            // The slot just past the last band is the add slot, so its values append a new band at
            // position BandCount. Any lower index edits the existing band in place.
            if (cbc.Index == layer.BandCount)
            {
                this.layer.AddColourBand(args.Color, args.BandWidth, layer.BandCount);
            }
            else
            {
                this.layer.EditColourBand(args.Color, args.BandWidth, cbc.Index);
            }

            // Refresh the controls
            refreshBandControls();
        }

        /// <summary>
        /// The new width is the current width minus one, e.g. 3 becomes 2. No lower bound is
        /// checked here, so any limit is left to the layer.
        /// </summary>
        private void cbc_DecrementWidthRequested(object sender, EventArgs e)
        {
            ColourBandControl cbc = (ColourBandControl)sender;
            this.layer.EditColourBand(this.layer.GetBandColor(cbc.Index),
                this.layer.GetBandWidth(cbc.Index) - 1, cbc.Index);
            // refresh the controls
            refreshBandControls();
        }

        private void cbc_IncrementWidthRequested(object sender, EventArgs e)
        {
            ColourBandControl cbc = (ColourBandControl)sender;
            layer.EditColourBand(this.layer.GetBandColor(cbc.Index),
                layer.GetBandWidth(cbc.Index) + 1, cbc.Index);
            // refresh the controls
            refreshBandControls();
        }

        private void cbc_MoveUpRequested(object sender, EventArgs e)
        {
            var cbc = (ColourBandControl)sender;
            // Moves the band one place towards the front, e.g. from 2 to 1. The other band's new
            // position appears after the refresh.
            this.layer.MoveColourBand(cbc.Index, cbc.Index - 1);
            // refresh the controls
            refreshBandControls();
        }

        private void cbc_MoveDownRequested(object sender, EventArgs e)
        {
            var cbc = (ColourBandControl)sender;
            this.layer.MoveColourBand(cbc.Index, cbc.Index + 1);
            // refresh the controls
            refreshBandControls();
        }

        internal override Mandel.Engine.ColourMaps.Layer BoundLayer
        {
            get { return layer; }
            set
            {
                // Unsubscribing from the previous layer stops its changes from redrawing this
                // control once it is unbound.
                if (layer != null) layer.Changed -= layer_Changed;

                // Any layer that is not a BandedColourLayer makes this cast throw. A null value
                // leaves the control unbound and skips the refresh.
                layer = (BandedColourLayer)value;
                if (layer == null) return;
                layer.Changed += layer_Changed;
                refreshBandControls();
            }
        }

        private void layer_Changed(object source, LayerChangedEventArgs args)
        {
            // Only these two reasons cause a redraw; other change reasons are ignored.
            if (args.Reason == LayerChangedReason.MinDwellChanged) refreshMinMaxDwellControls();
            if (args.Reason == LayerChangedReason.DetailChanged) refreshBandControls();
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on explicit disposal, then lets the
            // base class dispose the child controls.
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
            this.pbxPreview = new System.Windows.Forms.PictureBox();
            this.lblMinDwell = new System.Windows.Forms.Label();
            this.lblEndOfScale = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxPreview
            // 
            this.pbxPreview.Location = new System.Drawing.Point(0, 126);
            this.pbxPreview.Name = "pbxPreview";
            this.pbxPreview.Size = new System.Drawing.Size(200, 10);
            this.pbxPreview.TabIndex = 0;
            this.pbxPreview.TabStop = false;
            // 
            // lblMinDwell
            // 
            this.lblMinDwell.AutoSize = true;
            this.lblMinDwell.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinDwell.Location = new System.Drawing.Point(0, 140);
            this.lblMinDwell.MaximumSize = new System.Drawing.Size(0, 10);
            this.lblMinDwell.Name = "lblMinDwell";
            this.lblMinDwell.Size = new System.Drawing.Size(25, 9);
            this.lblMinDwell.TabIndex = 1;
            this.lblMinDwell.Text = "label1";
            // 
            // lblEndOfScale
            // 
            this.lblEndOfScale.AutoSize = true;
            this.lblEndOfScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEndOfScale.Location = new System.Drawing.Point(125, 139);
            this.lblEndOfScale.MaximumSize = new System.Drawing.Size(75, 10);
            this.lblEndOfScale.MinimumSize = new System.Drawing.Size(75, 0);
            this.lblEndOfScale.Name = "lblEndOfScale";
            this.lblEndOfScale.Size = new System.Drawing.Size(75, 9);
            this.lblEndOfScale.TabIndex = 2;
            this.lblEndOfScale.Text = "label1";
            this.lblEndOfScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(75, 139);
            this.label1.MaximumSize = new System.Drawing.Size(0, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 9);
            this.label1.TabIndex = 3;
            this.label1.Text = "(First cycle :)";
            // 
            // BandedColourLayerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblEndOfScale);
            this.Controls.Add(this.lblMinDwell);
            this.Controls.Add(this.pbxPreview);
            this.Name = "BandedColourLayerControl";
            this.Size = new System.Drawing.Size(200, 150);
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// These fields are created and placed by InitializeComponent. pbxPreview holds the 200 by
        /// 15 gradient thumbnail.
        /// </summary>
        private PictureBox pbxPreview;
        private Label lblMinDwell;
        private Label lblEndOfScale;
        private Label label1;
    }
}
