/*
 * Draws a combo box by hand: a sunken frame, a combo button at the right edge and the shown item,
 * with a ListBox hosted in a ToolStripDropDown as its list. PictureComboBoxItem draws both the
 * closed control and each list row. The control keeps its own selectedIndex apart from the
 * ListBox's selection. The index is copied into the list when the list opens, and a click on a row
 * copies it back through SelectedIndex, which repaints and raises SelectedIndexChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.Basics.Controls
{
	/// <summary>
	/// An entry of a PictureComboBox: its picture and text, drawn Indent pixels in from the left
	/// </summary>
	public class PictureComboBoxItem
	{
		public PictureComboBoxItem(string text, Image image, int indent)
		{
			Text = text;
			Image = image;
			Indent = indent;
		}

		public string Text { get; private set; }
		public Image Image { get; private set; }
		public int Indent { get; private set; }

		public override string ToString()
		{
			return Text;
		}

		internal void Draw(Graphics g, Font font, Color foreColor, Rectangle bounds)
		{
			// The picture is square, at most 16 pixels and 2 less than the row height, and centred
			// vertically. In a 20-pixel row it is 16 by 16 and 2 pixels down; in a 14-pixel row it
			// is 12 by 12 and 1 down. The text starts 4 pixels past it and ends in an ellipsis at
			// the right edge.
			int x = bounds.Left + Indent + 2;
			if (Image != null)
			{
				int side = Math.Min(bounds.Height - 2, 16);
				g.DrawImage(Image, new Rectangle(x, bounds.Top + (bounds.Height - side) / 2, side, side));
				x += side + 4;
			}
			TextRenderer.DrawText(g, Text, font, new Rectangle(x, bounds.Top, bounds.Right - x, bounds.Height), foreColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}
	}

	/// <summary>
	/// A drop-down list of pictured, indented items.  Clicking the control raises ButtonClick and
	///		leaves it to the owner to open the list through DroppedDown; choosing an item from the list
	///		selects it and closes the list.  The closed control shows the StaticDisplayItem where one is
	///		set, and otherwise the selected item.
	/// </summary>
	public class PictureComboBox : UserControl
	{
		private const int buttonWidth = 17;
		private ListBox list;
		private ToolStripDropDown dropDown;
		private int selectedIndex = -1;
		private PictureComboBoxItem staticDisplayItem;

		public event EventHandler SelectedIndexChanged;
		public event EventHandler ButtonClick;

		public PictureComboBox()
		{
			list = new ListBox();
			// With fixed owner drawing, list_DrawItem draws every row at ItemHeight. With
			// IntegralHeight off, the list keeps exactly the height DroppedDown gives it.
			list.DrawMode = DrawMode.OwnerDrawFixed;
			list.BorderStyle = BorderStyle.None;
			list.IntegralHeight = false;
			list.DrawItem += list_DrawItem;
			list.MouseClick += list_MouseClick;
			ToolStripControlHost host = new ToolStripControlHost(list);
			host.Margin = host.Padding = Padding.Empty;
			dropDown = new ToolStripDropDown();
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);
			DropDownWidth = 120;
			MaxDropDownItems = 8;
			// The button's place depends on the width, so a resize must repaint the whole control.
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public ListBox.ObjectCollection Items
		{
			get { return list.Items; }
		}

		public int ItemHeight
		{
			get { return list.ItemHeight; }
			set { list.ItemHeight = value; }
		}

		public int DropDownWidth { get; set; }

		public int MaxDropDownItems { get; set; }

		public PictureComboBoxItem StaticDisplayItem
		{
			get { return staticDisplayItem; }
			set
			{
				staticDisplayItem = value;
				Invalidate();
			}
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				// Valid values run from -1, which clears the selection, to the last item. Setting
				// the current value again raises no event.
				if (value < -1 || value >= Items.Count)
					throw new ArgumentOutOfRangeException("SelectedIndex", value + " is not the index of an item");
				if (value == selectedIndex) return;
				selectedIndex = value;
				Invalidate();
				if (SelectedIndexChanged != null) SelectedIndexChanged(this, new EventArgs());
			}
		}

		public bool DroppedDown
		{
			get { return dropDown.Visible; }
			set
			{
				if (value == dropDown.Visible) return;
				if (!value)
				{
					dropDown.Close();
					return;
				}
				// The list is tall enough for one to MaxDropDownItems rows, plus 2 pixels. With
				// ItemHeight 13 and 20 items it is 13 × 8 + 2 = 106; with no items it is 15.
				list.Size = new Size(DropDownWidth, ItemHeight * Math.Max(1, Math.Min(Items.Count, MaxDropDownItems)) + 2);
				if (selectedIndex >= 0) list.SelectedIndex = selectedIndex;
				dropDown.Show(this, new Point(0, Height));
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (ButtonClick != null) ButtonClick(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bounds = ClientRectangle;
			ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Sunken);
			// In a 120 by 21 control the button spans x 101 to 118, and the item is drawn in the
			// 99 pixels to its left.
			Rectangle button = new Rectangle(bounds.Right - buttonWidth - 2, bounds.Top + 2, buttonWidth, bounds.Height - 4);
			ControlPaint.DrawComboButton(e.Graphics, button, Enabled ? ButtonState.Normal : ButtonState.Inactive);
			// An item that is not a PictureComboBoxItem leaves the closed control blank, though
			// the list still shows it.
			PictureComboBoxItem shown = staticDisplayItem ??
				(selectedIndex >= 0 ? Items[selectedIndex] as PictureComboBoxItem : null);
			if (shown != null)
			{
				shown.Draw(e.Graphics, Font, ForeColor, new Rectangle(bounds.Left + 2, bounds.Top + 2, button.Left - bounds.Left - 2, bounds.Height - 4));
			}
		}

		private void list_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				// Entries of other types are drawn as their ToString text, with no picture and no
				// indent.
				PictureComboBoxItem item = Items[e.Index] as PictureComboBoxItem ?? new PictureComboBoxItem(Items[e.Index].ToString(), null, 0);
				item.Draw(e.Graphics, e.Font, e.ForeColor, e.Bounds);
			}
		}

		private void list_MouseClick(object sender, MouseEventArgs e)
		{
			int index = list.IndexFromPoint(e.Location);
			// A click below the last row matches no item and leaves the list open.
			if (index < 0) return;
			// The list is closed before SelectedIndex is set, so SelectedIndexChanged handlers run
			// with it shut.
			DroppedDown = false;
			SelectedIndex = index;
		}

		protected override void Dispose(bool disposing)
		{
			// The drop-down is not among the control's Controls, so base.Dispose would not reach
			// it.
			if (disposing) dropDown.Dispose();
			base.Dispose(disposing);
		}
	}
}
