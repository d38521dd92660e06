// Stand-in for the Steema TeeChart chart control, which no registry serves: only the members that
// the suite calls (the grid charts of the SIO client and the chart window), drawn through ZedGraph.
// ZedGraph draws in 2D: the 3D aspect and the mark styles are kept but not drawn.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;

using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	/// <summary>
	/// The chart control: a ZedGraph control whose pane is rebuilt from Series, Header, Legend and
	/// Axes on every paint.
	/// </summary>
	public class TChart : ZedGraphControl
	{
		private readonly SeriesCollection _series;
		private readonly Aspect _aspect = new Aspect();
		private readonly Axes _axes = new Axes();
		private readonly Title _header = new Title();
		private readonly Legend _legend = new Legend();
		private readonly Zoom _zoom = new Zoom();
		private readonly Scroll _panning = new Scroll();
		private readonly Printer _printer;

		public TChart()
		{
			_series = new SeriesCollection(this);
			_printer = new Printer(this);
			IsShowContextMenu = false;
		}

		public SeriesCollection Series { get { return _series; } }
		public Aspect Aspect { get { return _aspect; } }
		public Axes Axes { get { return _axes; } }
		public Title Header { get { return _header; } }
		public Legend Legend { get { return _legend; } }
		public Zoom Zoom { get { return _zoom; } }
		public Scroll Panning { get { return _panning; } }
		public Printer Printer { get { return _printer; } }

		/// <summary>The chart title, the same as Header.Text.</summary>
		public override string Text
		{
			get { return _header.Text; }
			set { _header.Text = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			IsEnableZoom = _zoom.Allow;
			IsEnableHPan = _panning.Allow == ScrollModes.Horizontal || _panning.Allow == ScrollModes.Both;
			IsEnableVPan = _panning.Allow == ScrollModes.Vertical || _panning.Allow == ScrollModes.Both;
			BuildPane(GraphPane);
			base.OnPaint(e);
		}

		/// <summary>Puts the series into pPane: one curve or bar each, or one slice per point of a pie.</summary>
		internal void BuildPane(GraphPane pPane)
		{
			pPane.CurveList.Clear();
			pPane.Title.Text = _header.Text ?? "";
			pPane.Title.IsVisible = !string.IsNullOrEmpty(_header.Text);
			pPane.Legend.IsVisible = _legend.Visible;
			pPane.XAxis.Title.IsVisible = false;
			pPane.YAxis.Title.IsVisible = false;

			bool horizontal = false, overlay = false;
			string[] labels = null;
			foreach (Series s in _series)
			{
				if (s is HorizBar) horizontal = true;
				if (s is CustomBar && ((CustomBar)s).MultiBar == MultiBars.None) overlay = true;
				if (labels == null && s.Count > 0) labels = s.Labels.ToArray();
			}
			pPane.BarSettings.Base = horizontal ? BarBase.Y : BarBase.X;
			pPane.BarSettings.Type = overlay ? BarType.Overlay : BarType.Cluster;
			ZedGraph.Axis category = horizontal ? (ZedGraph.Axis)pPane.YAxis : pPane.XAxis;
			ZedGraph.Axis values = horizontal ? (ZedGraph.Axis)pPane.XAxis : pPane.YAxis;
			category.Type = labels != null ? AxisType.Text : AxisType.Linear;
			category.Scale.TextLabels = labels;
			values.Type = AxisType.Linear;
			values.Scale.TextLabels = null;
			pPane.XAxis.Scale.IsVisible = _axes.Bottom.Labels.Visible;
			pPane.YAxis.Scale.IsVisible = _axes.Left.Labels.Visible;

			ColorSymbolRotator colors = new ColorSymbolRotator();
			foreach (Series s in _series)
				s.AddTo(pPane, s.Color.IsEmpty ? colors.NextColor : s.Color);
			pPane.AxisChange();
		}
	}

	public enum ScrollModes { None, Horizontal, Vertical, Both }
	public enum LegendStyles { Auto, Series, Values }
	public enum AxisLabelStyle { Auto, Value, Text }

	/// <summary>Text shown above the chart.</summary>
	public class Title
	{
		public string Text = "";
	}

	public class Legend
	{
		public bool Visible = true;
		public LegendStyles LegendStyle = LegendStyles.Auto;
	}

	/// <summary>Mouse zoom of the chart.</summary>
	public class Zoom
	{
		public bool Allow = true;
	}

	/// <summary>Mouse panning of the chart.</summary>
	public class Scroll
	{
		public ScrollModes Allow = ScrollModes.Both;
	}

	public class Axes
	{
		public readonly Axis Bottom = new Axis();
		public readonly Axis Left = new Axis();
	}

	public class Axis
	{
		public readonly AxisLabels Labels = new AxisLabels();
		public int MinimumOffset;
		public int MaximumOffset;
	}

	public class AxisLabels
	{
		public bool Visible = true;
		public AxisLabelStyle Style = AxisLabelStyle.Auto;
		public bool MultiLine;
	}

	/// <summary>Printing of the chart through ZedGraph's print preview.</summary>
	public class Printer
	{
		private readonly TChart _chart;

		internal Printer(TChart pChart)
		{
			_chart = pChart;
		}

		public void Preview()
		{
			_chart.BuildPane(_chart.GraphPane);
			_chart.DoPrintPreview();
		}
	}
}
