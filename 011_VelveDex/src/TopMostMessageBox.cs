/*
 * Shows message boxes owned by a hidden 1x1 topmost form, so each box opens above other windows;
 * the shorter overloads default to an OK button and no icon.
 */
using System.Windows.Forms;
using System.Drawing;

namespace VelveDex
{
	public static class TopMostMessageBox
	{
		public static DialogResult Show(string message)
		{
			return Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string message, string title)
		{
			return Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Form topmostForm = new Form();
			topmostForm.Size = new Size(1, 1);
			topmostForm.StartPosition = FormStartPosition.Manual;
			Rectangle rect = SystemInformation.VirtualScreen;
			topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
			topmostForm.Show();
			topmostForm.Focus();
			topmostForm.BringToFront();
			topmostForm.TopMost = true;

			DialogResult result = MessageBox.Show(topmostForm, message, title, buttons, icon);

			// The owner form is disposed once the box closes, so each call creates and removes its
			// own.
			topmostForm.Dispose();
			return result;
		}
	}
}
