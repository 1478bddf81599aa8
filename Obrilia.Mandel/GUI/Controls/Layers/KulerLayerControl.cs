/*
 * Binds a Kuler theme layer to a swatch preview, theme name and ID labels, a band-width box, a
 * feather trackbar and a preview thumbnail. BoundLayer swaps the Changed subscription to the new
 * layer and calls UpdateDisplay, and later DetailChanged notifications from the layer repaint
 * every control. Width and feather edits go back to BandWidths and PercentFeather unless the
 * updating flag shows UpdateDisplay is the source. The Change Theme button opens the shared theme
 * form modally and assigns its selected theme only when the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
   /// <summary>
   /// UI component to manage the settings of a ColourMappingLayer
   /// belonging to a ColourMap.
   /// </summary>
   internal partial class KulerLayerControl : LayerControl
   {
      private KulerLayer layer;

      internal override Layer BoundLayer
      {
         get { return this.layer; }
         set
         {
            // Null unbinds the control, and a wrong type throws before the existing subscription
            // is removed.
            if ((value != null) && !(value is KulerLayer))
            {
               throw new InvalidCastException("A KulerLayerControl can only accept layers that are instances of KulerLayer");
            }
            if (this.layer != null)
            {
               this.layer.Changed -= new LayerChangedHandler(this.layer_Changed);
            }
            this.layer = (KulerLayer)value;
            if (this.layer == null) return;
            this.layer.Changed += new LayerChangedHandler(this.layer_Changed);
            UpdateDisplay();
         }
      }

      private void layer_Changed(object source, LayerChangedEventArgs args)
      {
         if (args.Reason == LayerChangedReason.DetailChanged)
         {
            UpdateDisplay();
         }
      }

      private void UpdateDisplay()
      {
         // Blocks the width and feather handlers from writing values back while the layer's own
         // values are loaded.
         this.updating = true;
         this.kspPreviewSwatch.SetTheme( this.layer.Colours );
         this.lblThemeName.Text = this.layer.ThemeName;
         this.lblThemeId.Text = this.layer.ThemeID;
         this.ntbxWidth.NumericValue = (double)this.layer.BandWidths;
         // TrackBar throws ArgumentOutOfRangeException outside its 0 to 100 range, so
         // PercentFeather must stay within it.
         this.tbarFeather.Value = this.layer.PercentFeather;
         this.pbxPreview.Image = this.layer.GetThumbnail( pbxPreview.Width, pbxPreview.Height );

         this.updating = false;
      }


      public KulerLayerControl()
      {
         InitializeComponent();
      }

      bool updating;

      private void colourPanel_ColorValueChanged( object o, Basics.Controls.ColorValueChangedArgs args )
      {
      }
      public void ReleaseResources()
      {
         if ( this.BoundLayer != null )
         {
            this.BoundLayer.Changed -= new LayerChangedHandler(this.layer_Changed);
         }
         this.layer = null;
      }
      private void btnEdit_Click(object sender, EventArgs e)
      {
         KulerForm form = SharedObjects.KulerForm;
         form.StartPosition = FormStartPosition.Manual;
         // The point is in the top-level control's client coordinates, so with its client origin
         // at screen (300, 200) the form opens at (320, 220).
         form.Location = this.TopLevelControl.PointToScreen(new Point(20, 20));

         form.ShowDialog();
         if (form.Result == DialogResult.OK)
         {
            this.layer.Theme = form.SelectedTheme;
         }
      }

      private void ntbxWidth_NumericValueChanged(object sender, EventArgs e)
      {
         // Entries are clamped to 1..99, for example 150 becomes 99 and 0 becomes 1, and the layer
         // is written only in the else branch with a value already inside that range.
         if (this.ntbxWidth.NumericValue < 1)
         {
            this.ntbxWidth.NumericValue = 1;
         }
         else if (this.ntbxWidth.NumericValue > 99)
         {
            this.ntbxWidth.NumericValue = 99;
         }
         else
         {

            if ( ! this.updating )
            {
               this.layer.BandWidths = (int)this.ntbxWidth.NumericValue;
            }
         }
      }

      private void tbarFeather_ValueChanged(object sender, EventArgs e)
      {
         if(!this.updating)
         {
            this.layer.PercentFeather = this.tbarFeather.Value;
         }
      }
   }
}
