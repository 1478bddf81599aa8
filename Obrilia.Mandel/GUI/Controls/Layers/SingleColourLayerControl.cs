using System;
using System.Windows.Forms;
using Obrilia.Basics.Controls;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
	/// <summary>
	/// Part of a ColourMapEditor.  This lets the user specify a SingleColourLayer as one of the layers
	/// in the given ColourMap.
	/// </summary>
	internal partial class SingleColourLayerControl : LayerControl
	{
		// The layer that this is a control for
		SingleColourLayer layer;

		// Storage variable to stop us getting stuck in a loop
		bool updating;

		public SingleColourLayerControl()
		{
			InitializeComponent();

			// Every instance uses the same shared colour dialog rather than creating its own.
			colourPanel.DialogBox = SharedObjects.ColorDialog;
		}

		#region Inherited
		internal override Layer BoundLayer
		{
			get
			{
				return layer;
			}
			set
			{
				if (value != null && !(value is SingleColourLayer))
					throw new InvalidCastException("A SingleColourLayerControl can only " +
						"accept layers that are instances of SingleColourLayer");

				if (layer != null)
					layer.Changed -= layer_Changed;

				layer = (SingleColourLayer)value;
				if (layer == null) return;
				layer.Changed += layer_Changed;
				UpdateDisplay();
			}
		}

		void layer_Changed(object source, LayerChangedEventArgs args)
		{
			if (args.Reason == LayerChangedReason.DetailChanged)
				UpdateDisplay();
		}

		/// <summary>
		/// Main method of this control.  Displays the settings of the layer on the controls.
		/// </summary>
		void UpdateDisplay()
		{
			// Suppresses colourPanel_ColorValueChanged so that displaying the layer's colour is
			// not written back into the layer.
			updating = true;
			colourPanel.ColorValue = layer.UnderlyingColor;
			updating = false;
		}
		private void colourPanel_ColorValueChanged(object o, ColorValueChangedArgs args)
		{
			// After ReleaseResources the layer is null, but the panel can still raise its event,
			// so the handler checks for null.
			if (!updating && layer != null)
				layer.UnderlyingColor = colourPanel.ColorValue;
		}

		/// <summary>
		/// Unhooks the layer's Changed event so the layer no longer calls into this control. After
		/// this, BoundLayer returns null.
		/// </summary>
		public void ReleaseResources()
		{
			if (layer != null)
				layer.Changed -= layer_Changed;
			layer = null;
		}
		#endregion
	}
}
