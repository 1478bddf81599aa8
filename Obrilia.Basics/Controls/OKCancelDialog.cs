using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.Basics.Controls
{
	/// <summary>
	/// An empty fixed dialog with OK and Cancel buttons at its foot; the caller adds its own
	///		controls above them and reads DialogResult once ShowDialog returns.
	/// </summary>
	public class OKCancelDialog : Form
	{
		public OKCancelDialog()
		{
			Button ok = new Button();
			Button cancel = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(351, 180);
			ok.Location = new Point(ClientSize.Width - 2 * (ok.Width + 12), ClientSize.Height - ok.Height - 12);
			cancel.Location = new Point(ClientSize.Width - cancel.Width - 12, ok.Top);
			ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
