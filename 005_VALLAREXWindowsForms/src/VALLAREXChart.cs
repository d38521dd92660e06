using System.Windows.Forms;

using Steema.TeeChart;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Summary description for VALLAREXChart.
	/// </summary>
	public class VALLAREXChart : Control, IWKIControl
	{

		#region Private Variables
		/// <summary>
		/// Every wrapper below reads this instance. Replacing it through ChartControl or Add
		/// redirects them all.
		/// </summary>
		private Steema.TeeChart.TChart _tChart = new Steema.TeeChart.TChart();
		/// <summary>
		/// Empty until SetLayoutContainer is called. The value is stored as given.
		/// </summary>
		protected string _layoutContainer = "";
		#endregion

		#region Constructors and Destructors

		public VALLAREXChart()
		{
			// The wrapped chart fills this control, which the layout places and sizes.
			_tChart.Dock = DockStyle.Fill;
			Controls.Add(_tChart);
		}

		#endregion

		#region IWKIControl Custom Methods  implementation

		public string GetLayoutContainer() 
		{
			return _layoutContainer;
		}

		public void SetLayoutContainer(string pValue) 
		{
			_layoutContainer = pValue;
		}

		#endregion


		#region Custom Properties

		public TChart ChartControl
		{
			get
			{
				return this._tChart;
			}
			set
			{
				this._tChart = value;
			}
		}

		#endregion

		#region Property Wrappers

		/// <summary>
		/// Wrapper for the Name property of the chart.
		/// </summary>
		public string Name 
		{ 
			
			// These wrappers hide the Control members rather than override them. Calls through a
			// Control reference reach the base control, not the chart.
			get { return _tChart.Name; }
			set { _tChart.Name = value; }
		} 

		/// <summary>
		/// Wrapper for the Left property of the chart.
		/// </summary>
		public int Left 
		{ 
			
			get { return _tChart.Left; }
			set { _tChart.Left = value; }
		} 

		/// <summary>
		/// Wrapper for the Top property of the chart.
		/// </summary>
		public int Top 
		{ 
			
			get { return _tChart.Top; }
			set { _tChart.Top = value; }
		}

		/// <summary>
		/// Wrapper for the Width property of the chart.
		/// </summary>
		public int Width 
		{ 
			get { return _tChart.Width; }
			set { _tChart.Width = value; }

		} 

		/// <summary>
		/// Wrapper for the Height property of the chart.
		/// </summary>
		public int Height 
		{ 
			get { return _tChart.Height; }
			set { _tChart.Height = value; }
		} 

		/// <summary>
		/// Wrapper for the Text property of the chart.
		/// </summary>
		public string Text 
		{ 
			get { return _tChart.Text; }
			set { _tChart.Text = value; }
		} 



		#endregion

		#region Custom Methods/Properties
		public Legend Legend 
		{
			get 
			{
				return _tChart.Legend;
			}
		}

		/// <summary>
		/// Replaces the wrapped chart; it does not add a second one.
		/// </summary>
		public void Add(TChart tChart)
		{
			this._tChart = tChart;
		}

		public Zoom Zoom
		{
			get 
			{
				return _tChart.Zoom;
			}
		}

		public Scroll Panning
		{
			get 
			{
				return _tChart.Panning;
			}
		}

		public Steema.TeeChart.Styles.SeriesCollection Series
		{
			get 
			{
				return this._tChart.Series;
			}
				
		}

		public Steema.TeeChart.Drawing.Aspect Aspect 
		{
			get 
			{
				return _tChart.Aspect;
			}
		}


		#endregion

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);

			// ChartControl or Add may have set null, so only the base layout runs then.
			if (this._tChart != null) 
			{
				this._tChart.PerformLayout();
			}
		}

	}
}
