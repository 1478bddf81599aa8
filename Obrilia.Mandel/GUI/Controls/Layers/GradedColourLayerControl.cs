/*
 * Binds a graded colour layer to two colour pickers and a stretched thumbnail, keeping them in
 * step in both directions. Setting BoundLayer moves the Changed subscription from the old layer to
 * the new one and refreshes the display, while edits in either picker are written back to the
 * layer's MinColor or MaxColor. The isUpdating flag marks the span in which UpdateDisplay is
 * pushing layer values into the pickers. ReleaseResources detaches the handler and drops the
 * layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Basics.Controls;
using Obrilia.Basics;

using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
   /// <summary>
   /// UI component to manage the settings of a ColourMappingLayer
   /// belonging to a ColourMap.
   /// </summary>
   internal partial class GradedColourLayerControl : LayerControl
   {
      private bool isUpdating;
      private GradedColourLayer layer;

      internal override Layer BoundLayer
      {
         get { return this.layer; }
         set
         {
            // Null is accepted and unbinds the control, but any other type throws before the old
            // subscription is touched, so a rejected assignment leaves the current binding intact.
            if ( ( value != null ) && !( value is GradedColourLayer ) )
            {
               throw new InvalidCastException( "A GradedColourLayerControl can only accept layers that are instances of GradedColourLayer" );
            }
            if ( this.layer != null )
            {
               // A freshly built delegate removes the earlier one because delegates compare equal
               // by target and method.
               this.layer.Changed -= new LayerChangedHandler( this.layer_Changed );
            }
            this.layer = (GradedColourLayer)value;
            // After a null assignment the pickers and thumbnail keep showing the last layer's
            // values.
            if ( this.layer == null ) return;
            this.pbxThumbnail.Image = this.layer.GetThumbnail( this.pbxThumbnail.Width, pbxThumbnail.Height );
            this.layer.Changed += new LayerChangedHandler( this.layer_Changed );
            UpdateDisplay();
         }
      }

      private void layer_Changed( object source, LayerChangedEventArgs args )
      {
         // Other change reasons are ignored, so only DetailChanged repaints the pickers and
         // thumbnail.
         if ( args.Reason == LayerChangedReason.DetailChanged )
         {
            UpdateDisplay();
         }
      }

      private void UpdateDisplay()
      {
         // If assigning ColorValue raises ColorValueChanged, the handlers see this flag and skip
         // writing the same colour back into the layer.
         this.isUpdating = true;
         this.colorPanelMin.ColorValue = this.layer.MinColor;
         this.colorPanelMax.ColorValue = this.layer.MaxColor;
         this.pbxThumbnail.Image = this.layer.GetThumbnail( pbxThumbnail.Width, pbxThumbnail.Height ); 

         this.isUpdating = false;
      }

      public GradedColourLayerControl()
      {
         InitializeComponent();

         // Both pickers share one colour dialog instance held in SharedObjects.
         this.colorPanelMax.DialogBox = this.colorPanelMin.DialogBox = SharedObjects.ColorDialog;
      }

      public void ReleaseResources()
      {
         if ( this.layer != null )
         {
            this.layer.Changed -= new LayerChangedHandler( this.layer_Changed );
         }
         this.layer = null;
      }

      private void colorPanelMin_ColorValueChanged( object o, ColorValueChangedArgs args )
      {
         if ( ( !this.isUpdating ) && ( this.layer != null ) )
         {
            this.layer.MinColor = this.colorPanelMin.ColorValue;
         }
      }

      private void colorPanelMax_ColorValueChanged( object o, ColorValueChangedArgs args )
      {
         if ( ( !this.isUpdating ) && ( this.layer != null ) )
         {
            this.layer.MaxColor = this.colorPanelMax.ColorValue;
         }
      }
   }
}
