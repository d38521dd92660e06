/*
 * An Assistant that raises CommandFired on every click, whether the toggle turned selection on or
 * off.
 */
using System;

namespace VALLAREX.Windows.Forms
{
	public class CommandAssistant : Assistant
	{
		public CommandAssistant()
		{
		}

		#region Events
		public event EventHandler	CommandFired;
		#endregion

		#region Overridables
		protected override void OnSelected(bool pSelected)
		{
			if (CommandFired != null)
				CommandFired(this, null);
		}
		#endregion
	}
}
