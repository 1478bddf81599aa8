/*
 * Shows one colour layer as a compact row with its number, dwell range and a thumbnail, plus a
 * context menu to move, delete or edit it. The ViewColourLayer overrides refresh these controls
 * and the menu's enabled state. Menu clicks only raise the base request events. A tiny hidden
 * button carries keyboard focus, shown as a border on the number label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
    /// <summary>
    /// A compressed layer, just the layer number and details.
    /// </summary>
    internal partial class ViewLayerSlim : ViewColourLayer
    {
        internal ViewLayerSlim()
        {
            InitializeComponent();
            TabStop = true;
        }

        protected override void layerNumberChanged()
        {
            lblLayerNumber.Text = "#" + LayerNumber;
            updateContextMenu();
        }

        protected override void boundLayerChanged()
        {
            // With no bound layer, the labels and preview keep their previous values.
            if (BoundLayer != null)
            {
                lblMinDwell.Text = BoundLayer.MinDwell.ToString();
                lblMaxDwell.Text = BoundLayer.MaxDwell.ToString();
                pbxPreview.Image = BoundLayer.GetThumbnail(pbxPreview.Width, pbxPreview.Height);
            }
        }

        protected override void isBusyChanged()
        {
            updateContextMenu();
        }

        protected override void totalLayersChanged()
        {
            updateContextMenu();
        }

        private void updateContextMenu()
        {
            // Numbers run from 1 to TotalLayers: with 3 layers, layer 3 can't move down and layer
            // 1 can't move up, and while busy all four items are disabled.
            tsmMoveDown.Enabled = !this.IsBusy && this.LayerNumber < this.TotalLayers;
            tsmMoveUp.Enabled = !this.IsBusy && this.LayerNumber > 1;
            tsmDelete.Enabled = tsmEdit.Enabled = !this.IsBusy;
        }

        private void tsmMoveUp_Click(object sender, EventArgs e)
        {
            OnMoveUpRequested(new EventArgs());
        }

        private void tsmMoveDown_Click(object sender, EventArgs e)
        {
            OnMoveDownRequested(new EventArgs());
        }

        private void tsmDelete_Click(object sender, EventArgs e)
        {
            OnDeleteRequested(new EventArgs());
        }

        private void tsmEdit_Click(object sender, EventArgs e)
        {
            OnEditRequested(new EventArgs());
        }

        private void btnHiddenHandleFocus_Enter(object sender, EventArgs e)
        {
            lblLayerNumber.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// The label's Leave event also uses this handler, so the border clears when either control
        /// loses focus.
        /// </summary>
        private void btnHiddenHandleFocus_Leave(object sender, EventArgs e)
        {
            lblLayerNumber.BorderStyle = BorderStyle.None;
        }

        private void lblLayerNumber_Click(object sender, EventArgs e)
        {
            // A Label can't hold focus, so the hidden button takes it, and its Enter handler draws
            // the border.
            btnHiddenHandleFocus.Focus();
        }
    }
}
