// The About dialog of the suite's programs (005, 006, 007): the about panel (aboutControl) above
// an OK button.
using System.Drawing;
using System.Windows.Forms;

namespace Tools
{
	/// <summary>
	/// OK is both the accept and the cancel button, so Enter and Esc both close the dialog with
	/// DialogResult.OK.
	/// </summary>
	public class AboutView : Form
	{
		public AboutView()
		{
			aboutControl about = new aboutControl();
			about.Dock = DockStyle.Fill;
			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			Panel pnlButtons = new Panel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Size = new Size(about.Width, 36);
			// The button sits 12 pixels in from the right edge, and the right anchor keeps that
			// gap.
			btnOK.Location = new Point(about.Width - btnOK.Width - 12, 6);
			btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			pnlButtons.Controls.Add(btnOK);
			Controls.Add(about);
			Controls.Add(pnlButtons);
			AcceptButton = btnOK;
			CancelButton = btnOK;
			// The client height is the panel's plus the 36-pixel button strip, so neither is
			// clipped.
			ClientSize = new Size(about.Width, about.Height + pnlButtons.Height);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = about.Text;
		}
	}
}
