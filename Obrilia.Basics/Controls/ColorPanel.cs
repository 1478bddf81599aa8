using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.Basics.Controls
{
	public delegate void ColorValueChangedEventHandler(object o, ColorValueChangedArgs args);

	public class ColorValueChangedArgs : EventArgs
	{
	}

	/// <summary>
	/// A panel that shows a colour.  Unless it is read-only, a click opens the DialogBox (when one is
	///		given) to choose a new colour.  ColorValueChanged is raised whenever the colour changes,
	///		whether from the dialog or from code.
	/// </summary>
	public class ColorPanel : Panel
	{
		private Color colorValue = Color.Empty;

		public event ColorValueChangedEventHandler ColorValueChanged;

		protected void OnColorValueChanged(ColorValueChangedArgs args)
		{
			if (ColorValueChanged != null) ColorValueChanged(this, args);
		}

		public Color ColorValue
		{
			get { return colorValue; }
			set
			{
				if (value == colorValue) return;
				colorValue = value;
				BackColor = value;
				OnColorValueChanged(new ColorValueChangedArgs());
			}
		}

		/// <summary>
		/// The dialog used to choose a colour; none is opened while it is null
		/// </summary>
		public ColorDialog DialogBox { get; set; }

		public bool IsReadOnly { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (IsReadOnly || DialogBox == null) return;
			DialogBox.Color = colorValue;
			if (DialogBox.ShowDialog(this) == DialogResult.OK)
			{
				ColorValue = DialogBox.Color;
			}
		}
	}
}
