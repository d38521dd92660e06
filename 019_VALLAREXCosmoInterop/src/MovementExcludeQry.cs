using System;
using System.Collections;
namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Parametri di estrazione query per trovare i movimenti da escludere dall'emissione fatture.
	/// </summary>
	[Serializable]
	public class MovementExcludeQry:ValidityRange
	{
		/// <summary>
		/// Tipi di elementi sui quali applicare la query
		/// </summary>
		[Flags]
		public enum ItemTypeEnum
		{
			/// <summary>
			/// The values are bit flags, so a query can cover both kinds at once: movement | rate
			/// gives 3. none (0) selects no kind.
			/// </summary>
			none=0,
			movement=1,
			rate=2
		}
	
		/// <summary>
		/// The parameterless constructor builds a query with no placeholder handling.
		/// </summary>
		public MovementExcludeQry():this(PlaceHolderEnum.no)
		{

		}
		/// <summary>
		/// Tipo di placeholder della query. Se viene indicato diverso da no, la query per singolo elemento
		/// valorizza l'eventuale lista PlaceHolderKeyList con gli oggetti MovementExcludeKey per placeholder
		/// </summary>
		public enum PlaceHolderEnum
		{
			no=0,
			firstquery=1,
			itemfillquery=2
		}
		/// <summary>
		/// Campo sulla quale possibile ordinare i risultati
		/// </summary>
		[Serializable]
		public class SortField
		{
			/// <summary>
			/// These are the fields results may be sorted by.
			/// </summary>
			public enum FieldEnum {itemdate,customer,itemtype};
			public OrderByDirectionEnum Direction;
			public FieldEnum Field;
			
			/// <summary>
			/// With this constructor or the one-argument one, Direction stays at the enum's default
			/// zero value.
			/// </summary>
			public SortField()
			{
			}
			public SortField(FieldEnum pField)
			{
				Field=pField;
			}
			public SortField(FieldEnum pField, OrderByDirectionEnum pDirection)
			{
				Field=pField;
				Direction=pDirection;
			}
		}
		/// <summary>
		/// Lista di campi di ordinamento eventualmente da applicare ai risultati
		/// </summary>
		[Serializable]
		public class SortFieldCollection:ArrayList
		{
			/// <summary>
			/// Indica se esiste un campo nell lista
			/// </summary>
			/// <param name="pField"></param>
			/// <returns></returns>
			public bool Contains(SortField.FieldEnum pField)
			{
				// The search is linear and stops at the first match. It compares only the field,
				// not the direction, so a field listed twice with different directions still
				// counts as one hit.
				bool ret=false;
				foreach(SortField o in this)
				{
					if(o.Field==pField)
					{
						ret=true;
						break;
					}
				}
				return ret;
			}
		}
		#region Parameters
		private ItemTypeEnum _itemType;
		private string _iiSubjectTypeAndCode;
		private string _custSubjectTypeAndCode;
		private string _costRevenueOwner;
		private PlaceHolderEnum _placeHolder;
		/// <summary>
		/// The sort list is created once and has no setter. Callers add their sort fields to this
		/// same instance.
		/// </summary>
		private SortFieldCollection _sortFieldList=new SortFieldCollection();
		#endregion


		#region Results
		/// <summary>
		/// The key list and read data are results filled while the query runs, not parameters.
		/// </summary>
		private ArrayList _keyList=new ArrayList();
		private MovimentoQryBase.ReadExcludeDataClass _readExcludeData=new MovimentoQryBase.ReadExcludeDataClass();
		#endregion

		public MovementExcludeQry(PlaceHolderEnum placeHolder)
		{
			_placeHolder=placeHolder;
		}
		public ItemTypeEnum ItemType
		{
			set{_itemType=value;}
			get{return _itemType;}
		}
		/// <summary>
		/// Il tipo e il codice del subject invoice issuer da applicare al query sulle righe
		/// </summary>
		public string IISubjectTypeAndCode
		{
			set{_iiSubjectTypeAndCode=value;}
			get{return _iiSubjectTypeAndCode;}
		}
		/// <summary>
		/// Il tipo e il codice del subject customer da applicare al query sulle righe
		/// </summary>
		public string CustomerSubjectTypeAndCode
		{
			set{_custSubjectTypeAndCode=value;}
			get{return _custSubjectTypeAndCode;}
		}
		/// <summary>
		/// Il codice del soggetto per il quale è valido l'ultimo addebito nel ddabeso, per fatturazione centralizzata
		/// </summary>
		public string CostRevenueOwner
		{
			set{_costRevenueOwner=value;}
			get{return _costRevenueOwner;}
		}
		/// <summary>
		/// Liste di campi sui quali applicare l'ordinamento
		/// </summary>
		public SortFieldCollection SortFieldList
		{
			get{return _sortFieldList;}
		}
	
		/// <summary>
		/// Clear resets only the three subject strings besides the base range. Item type,
		/// placeholder mode, sort fields and results keep their values.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			_iiSubjectTypeAndCode=null;
			_custSubjectTypeAndCode=null;
			_costRevenueOwner=null;
		}

		/// <summary>
		/// Lista degli oggetti MovementExcludeKey quando la query è di tipo placeholder
		/// </summary>
		public ArrayList PlaceHolderKeyList
		{
			// Unlike the sort list, the key list can be replaced as a whole.
			set{_keyList=value;}
			get{return _keyList;}
		}
		/// <summary>
		/// Mantiene i dati che possono arrivare dalla query durante la lettura. Questi dati possono servire
		/// da parametri sulle chiamate successive di query, quando le query sono in PlaceHolder.
		/// </summary>
		public MovimentoQryBase.ReadExcludeDataClass ReadExcludeData
		{
			get{return _readExcludeData;}
		}
		public PlaceHolderEnum PlaceHolder
		{
			get{return _placeHolder;}
			set{_placeHolder=value;}
		}
	}
}
