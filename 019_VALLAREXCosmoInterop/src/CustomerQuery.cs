/*
 * Carries the criteria for a customer search: study and user context, per-field string filters, a
 * subject-type filter, a sort order and a list of explicit customer keys. ToWKCustomerQuery passes
 * on only the context values and the explicit keys; the field filters, the sort order and the
 * subject type stay in this object. SubjectTypeAndCode ties the code filter to the subject type.
 * Setting it switches the code filter to exact matching, and reading it gives a value only in that
 * mode.
 */
using System;
using System.Collections;
using System.Text;

using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop 
{
	[Serializable()]  
	public class CustomerQuery : ValidityQry, ISubjectQuery
	{
		
		public string IdStudio="";
		public string OperatorCode="";       //optional
		public int UserID;
		
		/// <summary>
		/// Untyped list; ToWKCustomerQuery casts every element to SingleCustomerQry, so anything
		/// else placed here throws InvalidCastException at conversion.
		/// </summary>
		public ArrayList CustomerFilter = new ArrayList();
		public string UICulture="";

		/// <summary>
		/// Copies only IdStudio, UserID and UICulture, plus one WKCustomer per CustomerFilter
		/// entry. OperatorCode and every field filter are not part of the result.
		/// </summary>
		public WKCustomerQuery ToWKCustomerQuery()
		{
			WKCustomerQuery ret = new WKCustomerQuery();

			ret.IdStudio = this.IdStudio;
			ret.UserID = this.UserID;
			ret.UICulture = this.UICulture;
			SingleCustomerQry pCustomerQry;
			WKCustomer pWKCustomer;
			foreach(object o in this.CustomerFilter)
			{
				pCustomerQry = (SingleCustomerQry)o;
				pWKCustomer = pCustomerQry.ToWKCustomer();
				ret.CustomerFilter.Add( pWKCustomer );
			}
			return ret;
		}

		[Serializable()]
		public class SingleCustomerQry
		{
			public string Code;
			public string SubjectType;
			public NullableInt IdNaturaGiuridica;

			public SingleCustomerQry() {}
			public SingleCustomerQry(string pSubjectTypeAndCode) { this.SubjectTypeAndCode=pSubjectTypeAndCode; }

			public override string ToString()
			{
				return "[Code=" + Code + ", SubjectType=" + SubjectType + "]";
			}
			public WKCustomer ToWKCustomer()
			{
				WKCustomer ret = new WKCustomer();

				ret.CompanyName = null;
				ret.CustomerCulture = null;
				// Converting requires SubjectType to be set to a known code; see pfmapCustType
				// below.
				ret.CustomerType = pfmapCustType(this.SubjectType);
				ret.Id = this.Code;

				return ret;
			}

			/// <summary>
			/// Returns or sets SubjectType (1 char) + Code (rest of string)
			/// </summary>
			public string SubjectTypeAndCode
			{
				get { return MasterData.GetSubjectTypeAndCode(SubjectType, Code); }
				set { 
					string pSubjectType;
					string pCode;
					MasterData.SplitSubjectTypeAndCode(value, out pSubjectType, out pCode);
					this.SubjectType=pSubjectType;
					this.Code = pCode;
				}
			}


			/// <summary>
			/// This mapper accepts only "2" and "1". Null, empty or "0" throw here, whereas
			/// Customer's mapper turns them into Unknown.
			/// </summary>
			private static WKCustomerType pfmapCustType(string p)
			{
				if(p=="2")return WKCustomerType.PhysicalPerson;
				if(p=="1")return WKCustomerType.LegalPerson;
				throw new Exception("Unknown value " + p + " found for Contact type");
			}

		}

		public enum ValidityDateFromEnum
		{
			fromMD = 0,
			fromcustomer = 1
		}

		protected MasterDataQry.MasterDataTypeEnum _tipo;
		
		private bool _clientiCessati = false;

		[Serializable()]
		public class SortField
		{
			public FieldEnum Field;
			public OrderByDirectionEnum Direction;
		
			public SortField()
			{
			}
			
			public SortField(FieldEnum pField)
				:this(pField, OrderByDirectionEnum.ascending)
			{
			}
			public SortField(FieldEnum pField, OrderByDirectionEnum pDirection)
			{
				Field=pField;
				Direction=pDirection;
			}

			
			public enum FieldEnum
			{
				subjectType = 0,
				code = 1,
				surname = 2,
				name = 3,
				fiscalCode = 4,
				vatNumber = 5,
				companyName = 6,
				description = 7
			}
		}


		[Serializable()]
		public class SortFieldListClass : ArrayList
		{

			/// <summary>
			/// Looks if pField is present
			/// </summary>
			/// <param name="pField">The field to test</param>
			/// <returns>-1 if pFiedl is not present, a non negative value if it is</returns>
			public int IndexOfField(SortField.FieldEnum pField)
			{
				// Keeps scanning after a match, so when a field appears more than once the index
				// of the last match is returned. Every element must be a SortField or the cast
				// throws.
				int rit= -1;
				for ( int i=0; i<this.Count; i++)
				{
					SortField sf = (SortField)this[i]; 
					if(sf.Field == pField)rit=i;
				}
				return rit;
			}
		}

		protected SortFieldListClass _sortFieldList = new SortFieldListClass();

		/// <summary>
		/// Defaults to fromMD until a caller sets it.
		/// </summary>
		ValidityDateFromEnum _validityDateFrom = ValidityDateFromEnum.fromMD;
		public ValidityDateFromEnum ValidityDateFrom
		{
			get { return this._validityDateFrom; }
			set { this._validityDateFrom =value; }
		}

		/// <summary>
		/// Gets or sets SubjectType (1 char) + Code (rest of string)
		/// </summary>
		public string SubjectTypeAndCode
		{
			get
			{
				// Outside exact search mode this always returns "". In exact mode it still returns
				// "" when the code value is empty or the subject type maps to an empty string.
				if (this._code.SearchMode == StringSearchParams.SearchModeEnum.exact)
				{
					string subjectType = MasterDataQry.MasterDataTypeEnumToString(this._tipo);
					if (string.IsNullOrEmpty(this._code.Value))
					{
						return string.Empty;
					}
					if (string.IsNullOrEmpty(subjectType))
					{
						return string.Empty;
					}
					return subjectType + this._code;
				}
				return string.Empty;
			}
			set
			{
				// A non-empty value switches the code filter to exact mode, then splits the value
				// into code and type. Null or "" clears the code value and resets the type to all,
				// but leaves the search mode as it was.
				if (!string.IsNullOrEmpty(value))
				{
					this._code.SearchMode = StringSearchParams.SearchModeEnum.exact;
					string pSubjectType;
					string pCode;
					MasterData.SplitSubjectTypeAndCode(value, out pSubjectType, out pCode);
					this._code.Value = pCode;
					this._tipo = MasterDataQry.MasterDataTypeStringToEnum(pSubjectType);
					return;
				}
				this._code.Value = null;
				this._tipo = MasterDataQry.MasterDataTypeEnum.all;
			}
		}

		protected bool _fieldConditionSum = false;
		public bool FieldConditionSum
		{
			get { return _fieldConditionSum; }
			set { _fieldConditionSum = value; }
		}
		
		/// <summary>
		/// Code is the only field filter with a setter. The other filters are created with the
		/// query, and only their contents change.
		/// </summary>
		protected SingleFieldQry _code = new SingleFieldQry();
		public SingleFieldQry Code
		{
			get { return _code;  }
			set { _code = value; }
		}

		protected SingleFieldQry _fiscalCode = new SingleFieldQry();
		public SingleFieldQry FiscalCode
		{
			get { return _fiscalCode;  }
		}

		protected SingleFieldQry _vat = new SingleFieldQry();
		public SingleFieldQry VatNumber
		{
			get { return _vat; }
		}

		protected SingleFieldQry _name = new SingleFieldQry();
		public SingleFieldQry Name
		{
			get { return _name; }
		}

		protected SingleFieldQry _surname = new SingleFieldQry();
		public SingleFieldQry Surname
		{
			get { return _surname; }
		}

		protected SingleFieldQry _companyname = new SingleFieldQry();
		public SingleFieldQry CompanyName
		{
			get { return _companyname; }
		}

		protected NullableInt _idNaturaGiuridica = new NullableInt();
		public int? IdNaturaGiuridica
		{
			get { return _idNaturaGiuridica.Get(); }
			set { _idNaturaGiuridica.Set(value); }
		}

		protected SingleFieldQry _denomination = new SingleFieldQry();
		public SingleFieldQry Denomination
		{
			get { return _denomination;  }
		}

		public MasterDataQry.MasterDataTypeEnum SubjectTypeQry
		{
			get { return this._tipo; }
			set { this._tipo = value; }
		}

		public bool IncludeClientiCessati
		{
			get { return this._clientiCessati; }
			set { this._clientiCessati = value; }
		}

		/// <summary>
		/// Copies the criteria from pQuery into this query through
		/// SubjectQuery.InitFromSubjectQuery.
		/// </summary>
		public void InitFromSubjectQuery(ISubjectQuery pQuery)
		{
			SubjectQuery.InitFromSubjectQuery(pQuery, this);
		}

		public SortFieldListClass SortFieldList
		{
			get
			{
				return this._sortFieldList;
			}
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(" IDStudio=" + this.IdStudio + ", OperatorCode=" + this.OperatorCode + ", UserID=" + this.UserID.ToString() + ", UICulture=" + this.UICulture);
			sb.Append(", SubjectType=" + this.SubjectTypeQry.ToString());
			sb.Append(", FieldConditionSum=" + this.FieldConditionSum.ToString());

			AddSingleFieldQryToString( sb,"Code",this._code);
			AddSingleFieldQryToString( sb,"FiscalCode",this._fiscalCode);
			AddSingleFieldQryToString( sb,"Vat",this._vat);
			AddSingleFieldQryToString( sb,"Name",this._name);
			AddSingleFieldQryToString( sb,"Surname",this._surname);
			AddSingleFieldQryToString( sb,"CompanyName",this._companyname);

			// Field filters are listed only when their Value is non-empty. The customer filter
			// entries print through SingleCustomerQry.ToString as "[Code=..., SubjectType=...]".
			if(CustomerFilter.Count == 0)
				sb.Append(" CustomerFilter.Count ==0");
			else
				foreach(object o in CustomerFilter){
					sb.Append(" "+o.ToString());
				}
			
			if(this._sortFieldList.Count > 0)
			{
				StringBuilder sb2 = new StringBuilder();
				foreach(SortField o in _sortFieldList)
				{
					// A comma goes before every sort entry except the first, for example
					// "code(ascending), surname(descending)".
					if(sb2.Length>0)sb2.Append(", ");
					sb2.Append(o.Field.ToString() + "(" + o.Direction.ToString() + ")");
				}
				sb.Append( "Order by =");
				sb.Append( sb2.ToString());
			}

			return sb.ToString();
		}

		private void AddSingleFieldQryToString(StringBuilder sb, string pName, SingleFieldQry pField)
		{
			if(!string.IsNullOrEmpty(pField.Value))sb.Append(", " + pName + "=" + pField.ToString());
		}



		private HelpQueryClass _helpQuery = null;
		public HelpQueryClass HelpQuery
		{
			get { return _helpQuery; }
			set { _helpQuery = value; }
		}
	}
}
