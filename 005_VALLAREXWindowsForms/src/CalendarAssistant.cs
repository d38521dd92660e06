/*
 * Shows a drop-down calendar form next to this control and keeps the date the user picks from it.
 * The constructor creates one CalendarForm with a manual start position and subscribes to its
 * Deactivated and DatePicked events. Being selected, through the base class or GridCalendarClick,
 * runs Locate and then shows the form. Picking a date copies it into _value, hides the form and
 * raises DateChanged. Losing activation hides the form and clears the inherited _selected flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Windows.Forms
{
	public class CalendarAssistant: Assistant
	{
                #region Events
                /// <summary>
                /// Raised only after the user picks a date in the drop-down, once _value already
                /// holds it; setting Value in code does not raise it.
                /// </summary>
                public event EventHandler DateChanged;
                #endregion

                #region Vars
                /// <summary>
                /// Created once in the constructor and reused for every drop-down; only its Visible
                /// flag and position change afterwards.
                /// </summary>
                private CalendarForm _dropDownCalendar;
                private DateTime _value;
                #endregion

		#region Constructor
		public CalendarAssistant()
		{
			 _dropDownCalendar = new CalendarForm();
                        // Manual start position makes the form use the Left and Top that Locate
                        // assigns.
                        _dropDownCalendar.StartPosition = FormStartPosition.Manual;
                        // Clicking outside the calendar deactivates its form, which hides the form
                        // in OnDeactivated.
                        _dropDownCalendar.Deactivated += new EventHandler(OnDeactivated);
			_dropDownCalendar.DatePicked += new EventHandler(OnDatePicked);
		}
		#endregion
		
                #region Properties
                public DateTime Value
                {
                        get
                        {
                                return _value;
                        }

                        set
			{
				_value = value;
				// CalendarForm.Value ignores dates outside the calendar's MinDate..MaxDate, so
				// after such an assignment _value and the calendar's selection differ.
				_dropDownCalendar.Value = value;
			}
		}

                public override Color BackColor
                {
                        get
                        {
                                return base.BackColor;
                        }

                        set
                        {
                                base.BackColor = value;
			}
		}

                public override Color ForeColor
                {
                        get
                        {
                                return base.ForeColor;
                        }

                        set
                        {
                                base.ForeColor = value;
			}
		}
		
		public Color CalendarBackColor
		{
			get
			{
				return _dropDownCalendar.BackColor;
			}

			set
			{
				_dropDownCalendar.BackColor = value;
			}
		}

		public Color CalendarForeColor
		{
			get
			{
				return _dropDownCalendar.ForeColor;
			}

			set
			{
				_dropDownCalendar.ForeColor = value;
			}
		}

		public Color TitleBackColor
		{
			get
			{
				return _dropDownCalendar.TitleBackColor;
			}

			set
			{
				_dropDownCalendar.TitleBackColor = value;
			}
		}

		public Color TitleForeColor
		{
			get
			{
				return _dropDownCalendar.TitleForeColor;
			}

			set
			{
				_dropDownCalendar.TitleForeColor = value;
			}
		}

		public Color TrailingForeColor
		{
			get
			{
				return _dropDownCalendar.TrailingForeColor;
			}

			set
			{
				_dropDownCalendar.TrailingForeColor = value;
			}
		}
		#endregion
		
		#region Protected Method
		protected override void OnLayout(LayoutEventArgs pLevent)
		{
			base.OnLayout (pLevent);
		}
		protected override void OnSelected(bool pSelected)
		{
			// Positions the form before it becomes visible; a false argument only hides it.
			if(pSelected)
				Locate();
			_dropDownCalendar.Visible = pSelected;
		}
		private void OnDeselected(object pSender, EventArgs pArgs)
		{
			_dropDownCalendar.Visible = false;
                        _selected = false;
		}
		private void OnDeactivated(object pSender, EventArgs pArgs)
		{
			_dropDownCalendar.Visible = false;
                        // Resets the inherited selection flag so it matches the now hidden
                        // calendar.
                        _selected = false;
		}
                private void OnDatePicked(object pSender, EventArgs pArgs)
		{
			// Reads the calendar's SelectionStart while the form is still shown, then hides it and
			// notifies listeners.
			_value = _dropDownCalendar.Value;
			_dropDownCalendar.Visible = false;

			if(DateChanged != null)
			{
				DateChanged(this, new EventArgs());
			}
                }
		#endregion

                #region Public Methods

		/// <summary>
		/// Opens the drop-down exactly as a selection would, positioned by Locate.
		/// </summary>
		public void GridCalendarClick()
		{
			OnSelected(true);
		}
		#endregion

		#region Private Method
		internal void Locate()
		{
			if(_dropDownCalendar != null)
			{
				//Setting the location of the calendar on the screen
				Rectangle ScreenRect = RectangleToScreen(ClientRectangle);
				// Right-aligns the calendar with the control. Example: control right edge at
				// screen x 150, calendar width 200 gives -50, so the calendar's left edge aligns
				// with the control's left edge instead.
				if((ScreenRect.Right - _dropDownCalendar.Width) >= 0)
					_dropDownCalendar.Left = (ScreenRect.Right - _dropDownCalendar.Width);
				else
					_dropDownCalendar.Left = ScreenRect.Left;

				// Puts the calendar below the control when it fits in the primary screen's working
				// area, otherwise above it. Example: bottom 700 plus height 160 is 860, past a
				// working-area bottom of 740, so Top becomes the control's top minus 160.
				if((ScreenRect.Bottom + _dropDownCalendar.Height) <= Screen.PrimaryScreen.WorkingArea.Bottom)
					_dropDownCalendar.Top = ScreenRect.Bottom; 
				else
					_dropDownCalendar.Top = ScreenRect.Top - _dropDownCalendar.Height;
			}
		}
		#endregion
	}
}
