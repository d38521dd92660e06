// Part of the Steema TeeChart stand-in (see TChart.cs): the series kinds the suite uses, each
// drawn as the matching ZedGraph curve, bar or pie.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ZedGraph;

namespace Steema.TeeChart.Styles
{
	public enum MultiBars { None, Side }
	public enum MarksStyles { Value, Label }

	/// <summary>What is written beside each point; Series leads back to the series.</summary>
	public class SeriesMarks
	{
		private readonly Series _series;
		public MarksStyles Style = MarksStyles.Value;

		internal SeriesMarks(Series pSeries)
		{
			_series = pSeries;
		}

		public Series Series { get { return _series; } }
	}

	/// <summary>One data series: a value and a label per point, optionally a colour per point.</summary>
	public abstract class Series
	{
		internal readonly List<double> Values = new List<double>();
		internal readonly List<string> Labels = new List<string>();
		internal readonly List<Color> Colors = new List<Color>();
		internal TChart Chart;
		private readonly SeriesMarks _marks;

		public Color Color = Color.Empty;
		public string Title = "";

		protected Series()
		{
			_marks = new SeriesMarks(this);
		}

		public SeriesMarks Marks { get { return _marks; } }
		public int Count { get { return Values.Count; } }

		public int Add(double pValue, string pLabel)
		{
			return Add(pValue, pLabel, Color.Empty);
		}

		public int Add(double pValue, string pLabel, Color pColor)
		{
			Values.Add(pValue);
			Labels.Add(pLabel ?? "");
			Colors.Add(pColor);
			if (Chart != null) Chart.Invalidate();
			return Values.Count - 1;
		}

		public void Clear()
		{
			Values.Clear();
			Labels.Clear();
			Colors.Clear();
			if (Chart != null) Chart.Invalidate();
		}

		internal double[] Positions()
		{
			double[] x = new double[Values.Count];
			for (int i = 0; i < x.Length; i++) x[i] = i + 1;
			return x;
		}

		internal abstract void AddTo(GraphPane pPane, Color pColor);
	}

	public class Line : Series
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			pPane.AddCurve(Title, Positions(), Values.ToArray(), pColor, SymbolType.Circle);
		}
	}

	public class FastLine : Series
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			pPane.AddCurve(Title, Positions(), Values.ToArray(), pColor, SymbolType.None);
		}
	}

	public class Points : Series
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			LineItem curve = pPane.AddCurve(Title, Positions(), Values.ToArray(), pColor, SymbolType.Circle);
			curve.Line.IsVisible = false;
			curve.Symbol.Fill = new Fill(pColor);
		}
	}

	public class Area : Series
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			LineItem curve = pPane.AddCurve(Title, Positions(), Values.ToArray(), pColor, SymbolType.None);
			curve.Line.Fill = new Fill(pColor);
		}
	}

	/// <summary>Bars of one series; MultiBar Side puts the series beside each other, None over each other.</summary>
	public abstract class CustomBar : Series
	{
		public MultiBars MultiBar = MultiBars.Side;
		public int OffsetPercent;
	}

	public class Bar : CustomBar
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			pPane.AddBar(Title, Positions(), Values.ToArray(), pColor).Bar.Fill = new Fill(pColor);
		}
	}

	public class HorizBar : CustomBar
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			pPane.AddBar(Title, Values.ToArray(), Positions(), pColor).Bar.Fill = new Fill(pColor);
		}
	}

	/// <summary>A pie: one slice per point, in the point's colour when it has one.</summary>
	public class Pie : Series
	{
		internal override void AddTo(GraphPane pPane, Color pColor)
		{
			ColorSymbolRotator colors = new ColorSymbolRotator();
			for (int i = 0; i < Values.Count; i++)
			{
				Color c = Colors[i].IsEmpty ? colors.NextColor : Colors[i];
				pPane.AddPieSlice(Values[i], c, 0, Labels[i]);
			}
		}
	}

	/// <summary>The series of a chart, in drawing order.</summary>
	public class SeriesCollection : IEnumerable
	{
		private readonly TChart _chart;
		private readonly List<Series> _list = new List<Series>();

		internal SeriesCollection(TChart pChart)
		{
			_chart = pChart;
		}

		public Series this[int pIndex] { get { return _list[pIndex]; } }
		public int Count { get { return _list.Count; } }

		public Series Add(Series pSeries)
		{
			pSeries.Chart = _chart;
			_list.Add(pSeries);
			_chart.Invalidate();
			return pSeries;
		}

		public void Clear()
		{
			_list.Clear();
			_chart.Invalidate();
		}

		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}
	}
}
