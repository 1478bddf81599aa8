/*
 * Binds one RandomLayerBase to a set of range selectors, a sync checkbox and a thumbnail, and
 * keeps the two in step in both directions. Setting BoundLayer subscribes to the layer's Changed
 * event and calls UpdateDisplay, which copies every layer setting onto the controls and rebuilds
 * the tooltips and labels from the layer's parameter names. User edits go the other way: each
 * handler calls a setter or reset method on the layer and never redraws anything itself. The
 * controls are refreshed only when the layer raises Changed with DetailChanged. The shared
 * updating flag stops the events raised during UpdateDisplay from being written back to the layer.
 * A layer must be bound before any handler runs, because every handler dereferences it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.Properties;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
	/// <summary>
	/// Part of a ColourMapEditor.  This lets the user specify a RandomLayerBase as one of the layers
	/// in the given ColourMap.
	/// </summary>
	internal partial class RandomLayerControl : LayerControl
	{
		// The layer that this is a control for
		RandomLayerBase layer;

		// Storage variable to stop us getting stuck in a loop
		bool updating;

		/// <summary>
		/// The parameter selectors get their out-of-range brushes in UpdateDisplay, because their
		/// colours come from the bound layer's masks. The width selector does not depend on the
		/// layer, so its brushes are set once here.
		/// </summary>
		public RandomLayerControl()
		{
			InitializeComponent();

			// An alpha of 128 makes the grey half transparent, so the background image still shows
			// through outside the allowed range.
			rngWidth.BrushBelowMin = new SolidBrush(Color.FromArgb(128, Color.Gray));
			rngWidth.BrushAboveMax = new SolidBrush(Color.FromArgb(128, Color.Gray));
		}

		/// <summary>
		/// Sets the tooltips (and the labels too).  Setting of tooltips can't be done from the
		/// Designer, due to the way this control is built.
		/// </summary>
		void setTooltips()
		{
			// The wording comes from the bound layer's parameter names, so this runs only from
			// UpdateDisplay, after a non-null layer has been assigned.
			toolTip1.SetToolTip(btnResetParam1, "Reset the eligible range of " + layer.Param1_Name + " values to the default,\r\n" +
				"which is for all values to be allowed.");
			toolTip1.SetToolTip(btnResetParam2, "Reset the eligible range of " + layer.Param2_Name + " values to the default,\r\n" +
				"which is for all values to be allowed.");
			toolTip1.SetToolTip(btnResetParam3, "Reset the eligible range of " + layer.Param3_Name + " values to the default,\r\n" +
				"which is for all values to be allowed.");
			toolTip1.SetToolTip(rngParam1, "The colours will cycle through a randomly selected range of " + layer.Param1_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param1_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param1_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param1_Name + ".");
			toolTip1.SetToolTip(rngParam2, "The colours will cycle through a randomly selected range of " + layer.Param2_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param2_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param2_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param2_Name + ".");
			toolTip1.SetToolTip(rngParam3, "The colours will cycle through a randomly selected range of " + layer.Param3_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param3_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param3_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param3_Name + ".");
			toolTip1.SetToolTip(lblParam1, "The colours will cycle through a randomly selected range of " + layer.Param1_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param1_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param1_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param1_Name + ".");
			toolTip1.SetToolTip(lblParam2, "The colours will cycle through a randomly selected range of " + layer.Param2_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param2_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param2_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param2_Name + ".");
			toolTip1.SetToolTip(lblParam3, "The colours will cycle through a randomly selected range of " + layer.Param3_Name +
				" values.\r\nYou can click here to restrict the " + layer.Param3_Name + " from which this range may come.\r\n" +
				"Click with the Left mouse button to set the lowest allowable " + layer.Param3_Name +
				".\r\nClick with the Right mouse button to set the highest allowable " + layer.Param3_Name + ".");
			toolTip1.SetToolTip(chkSync, "Tick this box to force " + layer.Param1_Name + ", " + layer.Param2_Name +
				" and " + layer.Param3_Name + " to cycle at the same speed, \r\nso that these values " +
				"remain in sync. Clear this box to allow \r\n" + layer.Param1_Name + ", " +
				layer.Param2_Name + " and " + layer.Param3_Name + " to be selected independently of each other.");
			toolTip1.SetToolTip(btnRegenerate,
				"Refresh.\r\nClicking this button selects a different set of Random\r\n" +
				"values for " + layer.Param1_Name + ", " + layer.Param2_Name + ", and " + layer.Param3_Name +
				", subject to\r\nthe same constraints.");
			toolTip1.SetToolTip(rngWidth, "The rate at which the colours cycle through their randomly selected range \r\n" +
				"will also be picked at random. Here you can restrict the\r\n" +
				"speed to only fall within a certain range. Click the Left \r\n" +
				"mouse button to set the lowest allowable speed. Click \r\n" +
				"the Right mouse button to set the highest allowable \r\n" +
				"speed. If the box to the left is ticked, the \r\n" +
				layer.Param1_Name + ", " + layer.Param2_Name + " and " + layer.Param3_Name + " will all have the same \r\n" +
				"speed, keeping them in sync. If the box is cleared, the \r\n" +
				"speed for " + layer.Param1_Name + ", " + layer.Param2_Name + " and " +
				layer.Param3_Name + " will be picked independently.");

			// Each label shows the first letter of its parameter's name and a colon. An empty name
			// would make Substring throw.
			lblParam1.Text = layer.Param1_Name.Substring(0, 1) + ":";
			lblParam2.Text = layer.Param2_Name.Substring(0, 1) + ":";
			lblParam3.Text = layer.Param3_Name.Substring(0, 1) + ":";
		}

		/// <summary>
		/// Generates the background texture behind the widget to select the range of allowable
		/// values for the given parameter.
		/// </summary>
		/// <param name="width">Width of the resulting texture, in pixels</param>
		/// <param name="height">Height of the resulting texture, in pixels</param>
		/// <param name="parameterNumber">Number of parameter for which the texture is sought,
		///		(in range 1-3)</param>
		/// <returns>The generated texture</returns>
		Bitmap GenerateRangeBackground(int width, int height, int parameterNumber)
		{
			// Each column is filled with one colour, taken from the parameter's value at that
			// column's position on a 0–100 scale. Integer division sets the position: with width
			// 138, x = 69 gives 6900 / 138 = 50, and the last column, x = 137, gives 99, so 100
			// itself is never sampled.
			Bitmap result = new Bitmap(width, height);

			for (int x = 0; x < width; x++)
			{
				Color colour = layer.ShowCaseParameterValue(parameterNumber, x * 100 / width);
				for (int y = 0; y < height; y++)
					result.SetPixel(x, y, colour);
			}
			return result;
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
				// Null is accepted and unbinds the control. Any other type is rejected before the
				// cast below, so the caller gets this message instead of a bare cast failure.
				if (value != null && !(value is RandomLayerBase))
					throw new InvalidCastException("A " + "RandomLayerControl can only accept layers " + "that are instances of a RandomL" + " ayer");

				// Unsubscribing first stops changes to the previous layer from redrawing this
				// control once it shows a different layer.
				if (layer != null)
					layer.Changed -= layer_Changed;

				layer = (RandomLayerBase)value;
				// When unbinding, the controls are left showing the last layer's values.
				if (layer == null) return;
				layer.Changed += layer_Changed;
				UpdateDisplay();
			}
		}

		void layer_Changed(object source, LayerChangedEventArgs args)
		{
			// Only detail changes trigger a redraw; every other reason is ignored here.
			if (args.Reason == LayerChangedReason.DetailChanged)
				UpdateDisplay();
		}

		/// <summary>
		/// Main method of this control.  Displays the settings of the layer on the controls.
		/// </summary>
		void UpdateDisplay()
		{
			// Setting selector values and the checkbox raises ValuesChanged and CheckedChanged.
			// Those handlers check this flag, so values being displayed are not pushed back into
			// the layer as if the user had changed them.
			updating = true;
			rngParam1.BrushAboveMax = rngParam1.BrushBelowMin = new SolidBrush(Color.FromArgb(128, layer.Param1_Mask));
			rngParam2.BrushAboveMax = rngParam2.BrushBelowMin = new SolidBrush(Color.FromArgb(128, layer.Param2_Mask));
			rngParam3.BrushAboveMax = rngParam3.BrushBelowMin = new SolidBrush(Color.FromArgb(128, layer.Param3_Mask));
			rngParam1.BackgroundImage = GenerateRangeBackground(rngParam1.Width, rngParam1.Height, 1);
			rngParam2.BackgroundImage = GenerateRangeBackground(rngParam1.Width, rngParam1.Height, 2);
			rngParam3.BackgroundImage = GenerateRangeBackground(rngParam1.Width, rngParam1.Height, 3);
			pbxThumbnail.Image = layer.GetThumbnail(pbxThumbnail.Width, pbxThumbnail.Height);

			rngParam1.SetNewValues(layer.Param1_LowestAllowed, layer.Param1_HighestAllowed);
			rngParam2.SetNewValues(layer.Param2_LowestAllowed, layer.Param2_HighestAllowed);
			rngParam3.SetNewValues(layer.Param3_LowestAllowed, layer.Param3_HighestAllowed);
			// The selector works in slider units, where a cycle length becomes (length − 5) / 2.5;
			// a length of 30 shows as 10. rngWidth_ValuesChanged applies the inverse, 10 × 2.5 + 5
			// = 30, so the two formulas must be changed together.
			rngWidth.SetNewValues((layer.MinCycleLength - 5) / 2.5, (layer.MaxCycleLength - 5) / 2.5);
			chkSync.Checked = layer.KeepCyclesInSync;
			// The width selector's background image shows whether the three cycle speeds are
			// locked together.
			rngWidth.BackgroundImage = chkSync.Checked ? Resources.FreqSel : Resources.FreqSelOutOfSync;

			// The tooltips and labels are rebuilt on every refresh, so they follow the layer's
			// current parameter names.
			setTooltips();
			updating = false;
		}

		private void rngParam1_ValuesChanged(object sender, EventArgs e)
		{
			// Sends the user's new bounds to the layer. The layer's Changed event then redraws the
			// control, and the updating flag keeps that redraw from calling back in here.
			if (!updating)
				layer.SetParam1Values(rngParam1.MinimumValue, rngParam1.MaximumValue);
		}

		private void rngParam2_ValuesChanged(object sender, EventArgs e)
		{
			if (!updating)
				layer.SetParam2Values(rngParam2.MinimumValue, rngParam2.MaximumValue);
		}

		private void rngParam3_ValuesChanged(object sender, EventArgs e)
		{
			if (!updating)
				layer.SetParam3Values(rngParam3.MinimumValue, rngParam3.MaximumValue);
		}

		private void rngWidth_ValuesChanged(object sender, EventArgs e)
		{
			if (!updating)
				layer.SetCycleLengths(rngWidth.MinimumValue * 2.5 + 5, rngWidth.MaximumValue * 2.5 + 5);
		}

		private void btnRegenerate_Click(object sender, EventArgs e)
		{
			// No updating check is needed here, because UpdateDisplay never raises a button click.
			layer.GenerateRandomValues();
		}

		private void chkSync_CheckedChanged(object sender, EventArgs e)
		{
			// The width selector's background does not change here. It switches only when the
			// layer reports the change and UpdateDisplay runs.
			if (!updating)
				layer.KeepCyclesInSync = chkSync.Checked;
		}

		private void btnResetParam1_Click(object sender, EventArgs e)
		{
			// The reset buttons only call the layer; the selectors show the restored range only
			// once the layer raises Changed with DetailChanged.
			layer.ResetParam1ToDefault();
		}

		private void btnResetParam2_Click(object sender, EventArgs e)
		{
			layer.ResetParam2ToDefault();
		}

		private void btnResetParam3_Click(object sender, EventArgs e)
		{
			layer.ResetParam3ToDefault();
		}

		private void btnResetWidth_Click(object sender, EventArgs e)
		{
			layer.ResetCycleLengths();
		}

		#endregion
	}
}
