/*
 * Shows a preview of the engine's next colour map and one row per layer, and lets the user
 * reorder, delete or edit layers, or reset to the map currently drawn. When the engine reports a
 * change to the next colour map, or the plugin becomes current, the preview thumbnail and dwell
 * labels are rebuilt first, then every layer control is torn down and recreated. Layer rows raise
 * move, delete and edit events, and the handlers change the LayeredColourMap directly by index
 * (LayerNumber - 1); the handlers never rebuild the list themselves. Rows are marked busy whenever
 * the engine is not idle. A map that is not a LayeredColourMap gets a grey preview, "n/a" labels
 * and no change to the layer list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.Fractals;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI.Controls;
using Obrilia.Mandel.Properties;
using Obrilia.Mandel.GUI.Controls.Layers;
using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.GUI.Plugins
{
    public class NextColourMapPlugin : ControlPanelPlugin
    {
        /// <summary>
        /// Layer rows currently shown; entry i is bound to layer i and has LayerNumber i + 1. It
        /// stays null until the first rebuild with a layered map.
        /// </summary>
        private ViewColourLayer[] layerControls = null;

        private IContainer components = null;
        private Label lblPluginHeading;
        private Label lblPreviewHeading;
        private Label lblLayersHeading;
        private PictureBox pbxPreview;
        private Label lblMinDwellPreview;
        private Label lblMaxDwellPreview;
        private Panel panelColourLayers;
        private Button btnReset;
        private ToolTip toolTip1;

        internal NextColourMapPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            InitializeComponent();
        }

        internal override string DisplayName
        {
            get { return "Edit Colour Layers"; }
        }

        internal override string HelpURL
        {
            get { return "/help/3.0/advfeat/colours/viewedit.htm"; }
        }

        internal override System.Drawing.Image Icon
        {
            get { return Properties.Resources.plugin_EditColours; }
        }

        private void enableResetButton()
        {
            // Reset is offered only while idle and only when the next colour map differs from the
            // one in use.
            btnReset.Enabled = engine.State.Category == ApplicationStateCategory.Idle && engine.NextColourMapChange;
        }

        /// <summary>
        /// Updates the image and min/max dwells to reflect the current state of the engine
        /// </summary>
        private void populatePreview()
        {
            // The old image is kept and disposed only after its replacement is assigned, so the
            // PictureBox never shows a disposed bitmap.
            Image oldPreview = pbxPreview.Image;
            if (engine.NextColourMap is LayeredColourMap)
            {
                LayeredColourMap l = (LayeredColourMap)engine.NextColourMap;

                pbxPreview.Image = l.GetThumbnail(pbxPreview.Width, pbxPreview.Height);

                // The map's scale bounds are converted to dwell values for display under the left
                // and right ends of the thumbnail.
                lblMinDwellPreview.Text = new Dwell(false, Dwell.ScaleToDwell(l.GetMinimumInterestingScale())).ToString();
                lblMaxDwellPreview.Text = new Dwell(false, Dwell.ScaleToDwell(l.GetMaximumInterestingScale())).ToString();
            }
            else
            {
                // For a map that is not layered, the preview is a plain grey bitmap, filled pixel
                // by pixel, at the PictureBox's size.
                Bitmap b = new Bitmap(pbxPreview.Width, pbxPreview.Height);

                for (int x = 0; x < pbxPreview.Width; x++)
                    for (int y = 0; y < pbxPreview.Height; y++)
                        b.SetPixel(x, y, Color.Gray);

                pbxPreview.Image = b;

                lblMinDwellPreview.Text = "n/a";
                lblMaxDwellPreview.Text = "n/a";
            }
            if (oldPreview != null) oldPreview.Dispose();
        }

        private void populatePanel()
        {
            // For a map that is not layered, the method does nothing, so any rows from an earlier
            // layered map stay on screen.
            if (engine.NextColourMap is LayeredColourMap)
            {
                if (layerControls != null && layerControls.Length > 0)
                {
                    this.SuspendLayout();
                    panelColourLayers.SuspendLayout();

                    for (int i = 0; i < layerControls.Length; i++)
                    {
                        ViewColourLayer lc = layerControls[i];

                        // Each old row is removed, unbound and unhooked before disposal, so a
                        // disposed row can no longer call these handlers or hold a layer.
                        panelColourLayers.Controls.Remove(lc);

                        lc.BoundLayer = null;

                        lc.MoveUpRequested -= new EventHandler(NextColourMapPlugin_MoveUpRequested);
                        lc.MoveDownRequested -= new EventHandler(NextColourMapPlugin_MoveDownRequested);
                        lc.DeleteRequested -= new EventHandler(NextColourMapPlugin_DeleteRequested);
                        lc.EditRequested -= new EventHandler(NextColourMapPlugin_EditRequested);
                    }

                    for (int i = 0; i < layerControls.Length; i++)
                        layerControls[i].Dispose();

                    panelColourLayers.ResumeLayout();
                    this.ResumeLayout();
                }

                // The wait label is added and the panel refreshed before layout is suspended, so
                // it is painted while the rows are being built.
                Label waitLbl = new Label();

                waitLbl.Text = "... Please Wait ...";

                panelColourLayers.Controls.Add(waitLbl);

                panelColourLayers.Refresh();
                panelColourLayers.SuspendLayout();

                LayeredColourMap l = (LayeredColourMap)engine.NextColourMap;

                // The array is sized from LayerCount and filled from GetLayers, so row i, layer i
                // and LayerNumber i + 1 all line up.
                layerControls = new ViewColourLayer[l.LayerCount];

                Layer[] layers = l.GetLayers();

                for (int i = 0; i < l.LayerCount; i++)
                {
                    layerControls[i] = new ViewLayerSlim();

                    layerControls[i].LayerNumber = i + 1;
                    layerControls[i].TotalLayers = l.LayerCount;
                    layerControls[i].BoundLayer = layers[i];

                    // Rows are stacked with a 2-pixel gap; with rows 30 pixels high, the third row
                    // (i = 2) sits at y = 64.
                    layerControls[i].Location = new Point(0, (layerControls[i].Height + 2) * i);

                    layerControls[i].MoveUpRequested += new EventHandler(NextColourMapPlugin_MoveUpRequested);
                    layerControls[i].MoveDownRequested += new EventHandler(NextColourMapPlugin_MoveDownRequested);
                    layerControls[i].DeleteRequested += new EventHandler(NextColourMapPlugin_DeleteRequested);
                    layerControls[i].EditRequested += new EventHandler(NextColourMapPlugin_EditRequested);
                }

                panelColourLayers.Controls.Remove(waitLbl);
                waitLbl.Dispose();

                // Each row already has its Location, so adding them from last to first changes
                // only their order in the panel's Controls collection, not where they appear.
                for (int i = l.LayerCount - 1; i >= 0; i--) 
                    panelColourLayers.Controls.Add(layerControls[i]);

                panelColourLayers.ResumeLayout();
            }
        }

        private void NextColourMapPlugin_EditRequested(object sender, EventArgs e)
        {
            if (engine.NextColourMap is LayeredColourMap)
            {
                LayeredColourMap l = (LayeredColourMap)engine.NextColourMap;

                // LayerNumber counts from 1, so row 1 edits layer index 0.
                int layerToEdit = ((ViewColourLayer)sender).LayerNumber - 1;

                EditLayer el = new EditLayer();

                el.SetLayer(l.GetLayers()[layerToEdit]);

                this.ResumeLayout(); // Change made to stop edit route app hanging as a result of a long colourmap recalc

                Control cControl = (Control)sender;

                el.StartPosition = FormStartPosition.Manual;

                // The dialog is placed manually, 40 pixels right and 5 down from the row's
                // top-left corner, in screen coordinates.
                el.Location = cControl.PointToScreen(new System.Drawing.Point(40, 5));

                // Shown modally; the dialog is disposed once it closes.
                el.ShowDialog();
                el.Dispose();
            }
        }

        private void NextColourMapPlugin_DeleteRequested(object sender, EventArgs e)
        {
            if (engine.NextColourMap is LayeredColourMap)
            {
                ((LayeredColourMap)engine.NextColourMap).RemoveLayer(((ViewColourLayer)sender).LayerNumber - 1);
            }
        }

        private void NextColourMapPlugin_MoveDownRequested(object sender, EventArgs e)
        {
            if (engine.NextColourMap is LayeredColourMap)
            {
                LayeredColourMap l = (LayeredColourMap)engine.NextColourMap;

                int originalPosition = ((ViewColourLayer)sender).LayerNumber - 1;

                // The target index is passed unchecked; for the last row it equals LayerCount, and
                // any range handling is left to MoveLayer.
                l.MoveLayer(originalPosition, originalPosition + 1);
            }
        }

        private void NextColourMapPlugin_MoveUpRequested(object sender, EventArgs e)
        {
            if (engine.NextColourMap is LayeredColourMap)
            {
                LayeredColourMap l = (LayeredColourMap)engine.NextColourMap;

                int originalPosition = ((ViewColourLayer)sender).LayerNumber - 1;

                // As with moving down, the first row passes -1 unchecked to MoveLayer.
                l.MoveLayer(originalPosition, originalPosition - 1);
            }
        }

        internal override void EngineNextColourMapChanged(EventArgs args)
        {
            // The preview is rebuilt and painted first, so it shows before the slower rebuild of
            // the layer rows.
            populatePreview();
            panelColourLayers.Refresh();
            Refresh();
            populatePanel();

            enableResetButton();
        }

        internal override void PluginNowCurrent()
        {
            populatePreview();
            panelColourLayers.Refresh();
            Refresh();
            populatePanel();

            enableResetButton();

            // New rows are created without a busy state, so it is applied here as well as on state
            // changes.
            bool locked = !(engine.State.Category == ApplicationStateCategory.Idle);
            
            if (layerControls != null)
            {
                foreach (ViewColourLayer lc in layerControls)
                {
                    lc.IsBusy = locked;
                }
            }
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            enableResetButton();

            bool locked = !(engine.State.Category == ApplicationStateCategory.Idle);

            if (layerControls != null)
            {
                foreach (ViewColourLayer lc in layerControls)
                {
                    lc.IsBusy = locked;
                }
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            engine.SetNextColourMap(engine.CurrentColourMap.Clone()); // Cloning not necessary, but it can't hurt.
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "label1" texts set below are placeholders that populatePreview overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblPluginHeading = new Label();
            this.lblPreviewHeading = new Label();
            this.lblLayersHeading = new Label();
            this.pbxPreview = new PictureBox();
            this.lblMinDwellPreview = new Label();
            this.lblMaxDwellPreview = new Label();
            this.panelColourLayers = new Panel();
            this.btnReset = new Button();
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)this.pbxPreview).BeginInit();
            this.SuspendLayout();
            // 
            // lblPluginHeading
            // 
            this.lblPluginHeading.AutoSize = true;
            this.lblPluginHeading.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPluginHeading.Location = new Point(10, 8);
            this.lblPluginHeading.Name = "lblPluginHeading";
            this.lblPluginHeading.Size = new Size(141, 16);
            this.lblPluginHeading.TabIndex = 4;
            this.lblPluginHeading.Text = "View Colour Layers";
            // 
            // lblPreviewHeading
            // 
            this.lblPreviewHeading.AutoSize = true;
            this.lblPreviewHeading.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPreviewHeading.Location = new Point(0, 37);
            this.lblPreviewHeading.Name = "lblPreviewHeading";
            this.lblPreviewHeading.Size = new Size(196, 15);
            this.lblPreviewHeading.TabIndex = 5;
            this.lblPreviewHeading.Text = "Preview Next Colour Scheme:";
            // 
            // lblLayersHeading
            // 
            this.lblLayersHeading.AutoSize = true;
            this.lblLayersHeading.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblLayersHeading.Location = new Point(0, 105);
            this.lblLayersHeading.Name = "lblLayersHeading";
            this.lblLayersHeading.Size = new Size(103, 15);
            this.lblLayersHeading.TabIndex = 6;
            this.lblLayersHeading.Text = "Layer by Layer:";
            // 
            // pbxPreview
            // 
            this.pbxPreview.Location = new Point(5, 55);
            this.pbxPreview.Name = "pbxPreview";
            this.pbxPreview.Size = new Size(190, 28);
            this.pbxPreview.TabIndex = 7;
            this.pbxPreview.TabStop = false;
            this.toolTip1.SetToolTip(this.pbxPreview, "A preview of the colour scheme that will be displayed next. The yellow stripe is the edge of the fractal");
            // 
            // lblMinDwellPreview
            // 
            this.lblMinDwellPreview.AutoSize = true;
            this.lblMinDwellPreview.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMinDwellPreview.Location = new Point(3, 86);
            this.lblMinDwellPreview.Name = "lblMinDwellPreview";
            this.lblMinDwellPreview.Size = new Size(25, 9);
            this.lblMinDwellPreview.TabIndex = 8;
            this.lblMinDwellPreview.Text = "label1";
            // 
            // lblMaxDwellPreview
            // 
            this.lblMaxDwellPreview.AutoSize = true;
            this.lblMaxDwellPreview.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMaxDwellPreview.Location = new Point(90, 86);
            this.lblMaxDwellPreview.MinimumSize = new Size(85, 0);
            this.lblMaxDwellPreview.Name = "lblMaxDwellPreview";
            this.lblMaxDwellPreview.Size = new Size(85, 9);
            this.lblMaxDwellPreview.TabIndex = 9;
            this.lblMaxDwellPreview.Text = "label1";
            this.lblMaxDwellPreview.TextAlign = ContentAlignment.TopRight;
            // 
            // panelColourLayers
            // 
            this.panelColourLayers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelColourLayers.AutoScroll = true;
            this.panelColourLayers.Location = new Point(0, 130);
            this.panelColourLayers.Name = "panelColourLayers";
            this.panelColourLayers.Size = new Size(200, 270);
            this.panelColourLayers.TabIndex = 10;
            // 
            // btnReset
            // 
            this.btnReset.Image = Properties.Resources.tlb_Back;
            this.btnReset.Location = new Point(120, 102);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(75, 23);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "Reset";
            this.btnReset.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnReset, "Reset the colour scheme to be the one currently displayed in the fractal. This loses all changes made since the last calculation");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // NextColourMapPlugin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.panelColourLayers);
            this.Controls.Add(this.lblMaxDwellPreview);
            this.Controls.Add(this.lblMinDwellPreview);
            this.Controls.Add(this.pbxPreview);
            this.Controls.Add(this.lblLayersHeading);
            this.Controls.Add(this.lblPreviewHeading);
            this.Controls.Add(this.lblPluginHeading);
            this.MaximumSize = new Size(200, 0);
            this.MinimumSize = new Size(200, 400);
            this.Name = "NextColourMapPlugin";
            this.Size = new Size(200, 400);
            ((ISupportInitialize)this.pbxPreview).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
