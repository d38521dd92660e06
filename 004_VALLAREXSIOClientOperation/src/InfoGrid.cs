/*
 * Reads a grid's row and column counts from a host command and keeps them, along with two column
 * lists, in static fields that every InfoGrid instance shares. ExecuteCommand takes the row count
 * from element 7 and the column count from element 6 of the pParameter byte-array list, then
 * returns an empty result. EmptyGrid replaces both column lists with new empty ones.
 */
using System;
using System.Collections;
using System.Data;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione di riepilogo per View.
	/// </summary>
	public class InfoGrid : Operation
	{
		protected IOperationResult _result;
		/// <summary>
		/// Static, so any instance sees the counts written by the latest ExecuteCommand call on any
		/// other instance.
		/// </summary>
		protected static int _numRow = 0;
		protected static int _numCol = 0;
		protected static int _currRow = 1;
		protected static int _currCol = 1;
		protected static ArrayList _colInfo = new ArrayList();
		protected static ArrayList _colValue = new ArrayList();

		protected static string TEXTCOL = "01";
		protected static string BUTTONCOL = "03";
		protected static string NUMCOL = "05";
		protected static string DECCOL = "06";

		/// <summary>
		/// Only Dim can change after construction; the parameterless constructor leaves the other
		/// three values null.
		/// </summary>
		protected class ColInfo
		{
			protected string _type;
			public string Type
			{
				get { return _type; }
			}

			protected string _title;
			public string Title
			{
				get { return _title; }
			}

			protected int _dim;
			public int Dim
			{
				get { return _dim; }
				set { _dim = value; }
			}

			protected string _info;
			public string Info
			{
				get { return _info; }
			}

			public ColInfo() {}

			public ColInfo(string pType, string pTitle, int pDim, string pInfo)
			{
				_type = pType;
				_title = pTitle;
				_dim = pDim;
				_info = pInfo;
			}
		}

		public InfoGrid()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			System.Array _params = (System.Array) pMessage.GetParameter("pParameter").Value;
			Utils.BAToString((Byte[]) _params.GetValue(5));
			_numRow = Utils.BAToInt((Byte[]) _params.GetValue(7),true);
			_numCol = Utils.BAToInt((Byte[]) _params.GetValue(6),true);
			
			_result = new OperationResult();
			return _result;
		}

		public void EmptyGrid()
		{
			_colInfo = new ArrayList();
			_colValue = new ArrayList();
		}
	}
}
