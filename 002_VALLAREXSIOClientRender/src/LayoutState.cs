/*
 * Pairs a layout with an enabled flag; the default constructor starts with no layout and disabled,
 * the other sets both at once, and either can change later through the properties.
 */
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// Summary description for LayoutState.
	/// </summary>
	internal class LayoutState
	{
		protected ILayout _layout;
		protected bool _enabled;

		public ILayout Layout
		{
			get{ return _layout;}
			set{ _layout = value;}
		}
		public bool Enabled
		{
			get{ return _enabled;}
			set{ _enabled = value;}
		}

		public LayoutState()
		{
			_layout = null;
			_enabled=false;
		}
		public LayoutState(ILayout pLayout, bool pEnabled)
		{
			_layout = pLayout;
			_enabled = pEnabled;
		}
	}
}
