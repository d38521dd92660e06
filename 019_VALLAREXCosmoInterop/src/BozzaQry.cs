/*
 * Draft query that adds a manager section and a list of sort fields to BozzaQryBase. It can be
 * built from a BozzaSelection, and Clone deep-copies the whole query.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	#region BozzaQry
	/// <summary>
	/// Classe per query della bozza e della testata bozze.
	/// </summary>
	[Serializable]
	public class BozzaQry:BozzaQryBase, IBozzaQuerySort
	{
		private BozzaMovQryBaseDM _movQryDB = new BozzaMovQryBaseDM();
		public BozzaMovQryBaseDM MovQueryDM { get{ return _movQryDB; } }

		/// <summary>
		/// Untyped list with no setter. SortField is marked Serializable, so its entries survive
		/// Clone.
		/// </summary>
		private System.Collections.ArrayList _sortFieldList = new System.Collections.ArrayList();
			
		#region IBozzaQuerySort implemetation
		[Serializable]
		public class SortField
		{
			public enum FieldEnum { yearNr, date, description, customerdescription }
			public SortField() {}
			/// <summary>
			/// The one-argument form sorts ascending by delegating to the two-argument constructor.
			/// </summary>
			public SortField(BozzaQry.SortField.FieldEnum pField) : this(pField, OrderByDirectionEnum.ascending) {}
			public SortField(
				BozzaQry.SortField.FieldEnum pField,
				OrderByDirectionEnum pDirection)
			{
				Field = pField;
				Direction = pDirection;
			}
			public BozzaQry.SortField.FieldEnum Field;
			public OrderByDirectionEnum Direction;
		}
		public System.Collections.ArrayList SortFieldList	{ get { return this._sortFieldList; } } 
		#endregion

		#region ---
		public BozzaQry()
		{}

		public BozzaQry(BozzaSelection pQry) : base((BozzaSelectionBase)pQry)
		{
			// Cloning gives this query its own manager section, so later edits to the selection's
			// MovQueryDM do not reach it. pQry must not be null: the base constructor tolerates
			// null, but this line would then throw.
			_movQryDB = pQry.MovQueryDM.Clone();
		}
		#region Oeprators Clon
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaQry Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			return (BozzaQry)bf.Deserialize(mStr);
		}
		#endregion
	}
	#endregion
	#endregion
}
