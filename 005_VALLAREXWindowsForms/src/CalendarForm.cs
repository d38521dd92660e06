/*
 * Hosts a single-day MonthCalendar inside an AssistantForm. It passes the calendar's colours and
 * selected date through its own properties. It raises DatePicked when a date is chosen in the
 * calendar or when the base form's OnSelected hook fires. On layout the form sizes itself to the
 * calendar plus a one-pixel margin on each side.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
	internal class CalendarForm: AssistantForm
	{
                private MonthCalendar _calendar;

		public event EventHandler DatePicked;
	
		public CalendarForm()
		{
			_calendar = new MonthCalendar();
			// One-day selection makes SelectionStart the single picked date.
			_calendar.MaxSelectionCount = 1;
			_calendar.SelectionStart = DateTime.Now;
			_calendar.DateSelected += new DateRangeEventHandler(OnDateSelected);
			_calendar.KeyPress += new KeyPressEventHandler(OnKeyPress);
			// Together with the +2 in OnLayout this leaves a one-pixel border on every side.
			_calendar.Location = new Point(1, 1);
			Controls.Add(_calendar);
		}

		#region Properties
		public override Color BackColor
		{
			get
			{
				return _calendar.BackColor;
			}

			set
			{
				_calendar.BackColor = value;
			}
		}

		public override Color ForeColor
		{
			get
			{
				return _calendar.ForeColor;
			}

			set
			{
				_calendar.ForeColor = value;
			}
		}

		public Color TitleBackColor
		{
			get
			{
				return _calendar.TitleBackColor;
			}

			set
			{
				_calendar.TitleBackColor = value;
			}
		}

		public Color TitleForeColor
		{
			get
			{
				return _calendar.TitleForeColor;
			}

			set
			{
				_calendar.TitleForeColor = value;
			}
		}

		public Color TrailingForeColor
		{
			get
			{
				return _calendar.TrailingForeColor;
			}

			set
			{
				_calendar.TrailingForeColor = value;
			}
		}
	  
		public DateTime Value
		{
			get
			{
				 return _calendar.SelectionStart;
			}

			set
			{
				// Dates outside the calendar's range are ignored and the previous selection stays.
				if((value >= new DateTime(1,1,1)) && (value <= new DateTime(9999,12,31)) && 
					(value >= _calendar.MinDate) && (value <= _calendar.MaxDate))
					_calendar.SelectionStart = value;
			}
		}
		#endregion

		#region Protected Methods
		protected override void OnSelected(object pSender, EventArgs pArgs)
		{
			// Passes null arguments, so DatePicked handlers can receive null instead of a date
			// range.
			OnDateSelected(pSender, null);
		}

		protected void OnDateSelected(object pSender, DateRangeEventArgs pArgs)
		{
			if(DatePicked != null)
				DatePicked(this, pArgs);
		}
		protected override void OnLayout(LayoutEventArgs pLevent)
		{
			// Example: a 178x155 calendar gives a 180x157 form.
			this.Size = new Size(_calendar.Size.Width + 2,_calendar.Size.Height + 2);
			base.OnLayout(pLevent);
		}
		#endregion
	}
}
