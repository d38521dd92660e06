/*
 * Represents a customer, either a physical or a legal person, and converts it to and from
 * WKCustomer and from MasterData. The subject type is a one-character string code: "1" for a legal
 * person and "2" for a physical one. That code drives Description, SubjectTypeAndCode and the
 * mapping to WK types. Identity is Code plus the subject type. Several obsolete and Italian-named
 * properties are aliases over the same backing fields, so writing through one changes the others.
 * A pair of nullable start and end dates forms the validity range checked by IsValidAt.
 */
using System;
using System.Collections;
using System.Text;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Summary description for Customer.
	/// </summary>
	[Serializable()]  
	public class Customer : ICustomer,IValidityRange
	{
		#region Mapping

		/// <summary>
		/// Only LegalPerson and PhysicalPerson map; any other value, including Unknown, throws. The
		/// reverse mapper pfmapCustType does turn "0" or an empty string into Unknown, so a
		/// customer holding that type converts to WK form but not back.
		/// </summary>
		public static string MapFromWKCustomerTypeToString(WKCustomerType pWKCustomerType)
		{
			if(pWKCustomerType==WKCustomerType.LegalPerson)return PERSONAGIURIDICA;
			if(pWKCustomerType==WKCustomerType.PhysicalPerson)return PERSONAFISICA;
			throw new Exception("Unkwown WKCustomerType value=" + pWKCustomerType.ToString());
		}

		/// <summary>
		/// Copies the fields one by one, and the WK Id becomes Code. StartDate, EndDate, SerialId
		/// and MDSerialId are not set, so they stay at their defaults: null dates and zero ids.
		/// </summary>
		public static Customer FromWKCustomer(WKCustomer pIWKCustomer)
		{
			Customer ret = new Customer();

			ret.CompanyName=pIWKCustomer.CompanyName;
			ret.CustomerCulture=pIWKCustomer.CustomerCulture;
			ret.SubjectType = Customer.MapFromWKCustomerTypeToString(pIWKCustomer.CustomerType);
			

			foreach(string o in pIWKCustomer.ExtendedInfo.Keys)
			{
				ret.ExtendedInfo.Add(o,pIWKCustomer.ExtendedInfo[o]);
			}
			ret.FiscalCode=pIWKCustomer.FiscalCode;
			ret.Code=pIWKCustomer.Id;
			ret.IdStudio=pIWKCustomer.IdStudio;
			ret.Name=pIWKCustomer.Name;

			ret.Surname= pIWKCustomer.Surname;
			ret.VatNumber=pIWKCustomer.VatNumber;
			
			return ret;

		}

		/// <summary>
		/// Takes the subject type string and the validity dates directly from the master data. The
		/// master data's Denominazione goes into CompanyName, not into Denominazione. ExtendedInfo,
		/// CustomerCulture and IdStudio keep their defaults: an empty table, "" and null.
		/// </summary>
		public static Customer FromMasterData(MasterData masterdata)
		{
			return new Customer()
			{
				CompanyName = masterdata.Denominazione, 
				SubjectType = masterdata.SubjectType, 
				FiscalCode = masterdata.FiscalCode, 
				Code = masterdata.MnemonicCode, 
				Name = masterdata.Name, 
				Surname = masterdata.Surname, 
				VatNumber = masterdata.Vat, 
				StartDate = masterdata.DataInizioValidita, 
				EndDate = masterdata.DataFineValidita
			};
		}

		/// <summary>
		/// Besides the two known codes, "0", null and "" map to Unknown. Any other string throws,
		/// so ToWKCustomer fails on an unrecognized SubjectType.
		/// </summary>
		private static WKCustomerType pfmapCustType(string p)
		{
			if(p==PERSONAFISICA)return WKCustomerType.PhysicalPerson;
			if(p==PERSONAGIURIDICA)return WKCustomerType.LegalPerson;
            if (p == "0" ||  string.IsNullOrEmpty(p)) return WKCustomerType.Unknown;
			throw new Exception("Unknown value " + p + " found for Contact type");
		}

		public WKCustomer ToWKCustomer()
		{
			WKCustomer ret = new WKCustomer();

			ret.CompanyName = this.CompanyName;
			ret.CustomerCulture = this.CustomerCulture;
			ret.CustomerType = pfmapCustType(this.SubjectType);
			foreach(DictionaryEntry de in this.ExtendedInfo)
			{
				ret.ExtendedInfo.Add(de.Key,de.Value);
			}
			ret.FiscalCode = this.FiscalCode;
			ret.Id = this.Code;
			ret.IdStudio = this.IdStudio;
			ret.Name = this.Name;
			ret.Surname = this.Surname;
			ret.VatNumber = this.VatNumber;

			return ret;
		}

		/// <summary>
		/// Created together with the instance and exposed read-only, so it is never null. Both WK
		/// converters copy its entries instead of sharing the table.
		/// </summary>
		private System.Collections.Hashtable m_ExtendedInfo= new Hashtable();

		public Hashtable ExtendedInfo
		{
			get {return this.m_ExtendedInfo;}
		}

		private string m_CustomerCulture="";

		// the customer culture
		public string CustomerCulture
		{
			get {return this.m_CustomerCulture;}
			set {this.m_CustomerCulture=value;}
		}


		#region ToString
		/// <summary>
		/// Only null is printed as "NULL" here; an empty string prints as nothing, unlike
		/// Contact.ToString.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("CompanyName=" + (this.CompanyName==null?"NULL":this.CompanyName));
			sb.Append(" CustomerCulture=" + (this.CustomerCulture==null?"NULL":this.CustomerCulture));
			sb.Append(" CustomerType=" + (this.SubjectType==null?"NULL":this.SubjectType));
			sb.Append(" Description=" + (this.Description==null?"NULL":this.Description));
			sb.Append(" FiscalCode=" + (this.FiscalCode==null?"NULL":this.FiscalCode));
			sb.Append(" Id=" + (this.Code==null?"NULL":this.Code));
			sb.Append(" IdStudio=" + (this.IdStudio==null?"NULL":this.IdStudio));
			sb.Append(" Name=" + (this.Name==null?"NULL":this.Name));
			sb.Append(" Surname=" + (this.Surname==null?"NULL":this.Surname));
			sb.Append(" VatNumber=" + (this.VatNumber==null?"NULL":this.VatNumber));



			foreach(DictionaryEntry de in this.ExtendedInfo)
			{
				sb.Append(" Key=" + de.Key + " ToString=" + de.Value.ToString());
			}
			
			return sb.ToString();
		}
		#endregion

		
		#endregion

		/// <summary>
		/// Identificativo del cliente.
		/// </summary>
		[Obsolete("Use Code")]
		public string Id
		{
			get{return Code;}
		}

        /// <summary>
        /// Identificativo del cliente.
        /// </summary>
        [Obsolete("Use Code")]
        public string Codice
        {
        	get{return Code;}
        	set{Code = value;}
        }


        /// <summary>
        /// Backs Code and its obsolete aliases Id and Codice, so all three always read the same
        /// value.
        /// </summary>
        private string _id;

        private string _displayedId;

        /// <summary>
        /// Identificativo del cliente.
        /// </summary>
        public string Code
        {
        	get{return this._id;}
        	set{this._id = value;}
        }



		/// <summary>
		/// This Id + customerType
		/// </summary>
		[Obsolete("Use SubjectTypeAndCode")]
		public string IdAndCustomerType
		{
			get {return this.SubjectTypeAndCode;}
		}

		/// <summary>
		/// This Id + customerType
		/// </summary>
		public string SubjectTypeAndCode
		{
			// Returns "" unless both the type and the code are non-empty; otherwise the type comes
			// first. For example, type "2" and code "00001234" give "200001234", and GetId strips
			// that first character again.
			get 
			{ 
				if(string.IsNullOrEmpty(this._id))return "";
				if(string.IsNullOrEmpty(this._tipo))return "";
				return this._tipo + this._id;
			}
		}
		public const string DESCRITTORE="02"; //cosmo type identification
		/// <summary>
		/// Subject type codes stored in SubjectType and compared in Description and pfmapCustType;
		/// CustomerQuery.SingleCustomerQry uses the same literals directly.
		/// </summary>
		public const string PERSONAFISICA="2";
		public const string PERSONAGIURIDICA="1";
		public const string ALL = "";
        
		/// <summary>
		/// The value IsEqual compares under the serialId criterion.
		/// </summary>
		private int _serialId=0;

		public int SerialId
		{
			get {return _serialId;}
			set {_serialId = value;}
		}
        
		private int _mdSerialId=0;

		public int MDSerialId
		{
			get {return _mdSerialId;}
			set {_mdSerialId = value;}
		}
        
		private string _idStudio;

		public string IdStudio
		{
			get {return _idStudio;}
			set {_idStudio = value;}
		}
        
		/// <summary>
		/// NULL se non specificato
		/// </summary>
		[Obsolete("Use SubjectType")]
		public string CustomerType
		{
			get {return SubjectType;}
		}
		private string _tipo;
		public string SubjectType
		{
			get{return this._tipo;}
			set{this._tipo = value;}
		}


		private string _subjectTypeDetail;
        
		public string SubjectTypeDetail
		{
			get {return _subjectTypeDetail;}
			set {_subjectTypeDetail = value;}
		}
        
		private string _ragSoc = null;
        
		public string CompanyName
		{
			get { return _ragSoc;}
			set { _ragSoc = value; }
		}
        
		private string _cognome=null;
        
		public string Surname
		{
			get {return _cognome;}
			set {_cognome=value;}
		}
        
		private string _nome=null;
        
		public string Name
		{
			get {return _nome;}
			set {_nome=value;}
		}
        
		private string _codfis=null;
        
		public string FiscalCode
		{
			get {return _codfis;}
			set {_codfis=value;}
		}
        
		private string _piva=null;
        
		public string VatNumber
		{
			get {return _piva;}
			set {_piva=value;}
		}
        
		public string Description
		{
			// A legal person returns the company name as stored, which may be null. Any other
			// type, including null, returns the trimmed surname and name joined by one space. For
			// example, surname " Abc " and name "Def" give "Abc Def", and a customer with neither
			// gives " ".
			get
			{
				if(_tipo == PERSONAGIURIDICA)
				{
					return _ragSoc;
				}
				else
				{
					return (_cognome == null ? "" : _cognome.Trim()) + " " + (_nome == null ? "" : _nome.Trim());
					
				}
			}
		}

		/// <summary>
		/// Ritorna l'id dell'anagrafica a partire dal codice ripulito del tipo. 
		/// </summary>
		/// <param name="pIdAnagrafico">Id anagrafico di sistema a 9 caratteri contenente l'id anagrafico a 8 caratteri ed il tipo cliente</param>
		/// <returns>l'id del cliente dell'anagrafica</returns>
		public static string GetId(string pIdAnagrafico)
		{
			// Null or empty input is returned unchanged. Otherwise the first character, the
			// subject type, is dropped: "200001234" becomes "00001234".
			if(string.IsNullOrEmpty(pIdAnagrafico))
			{
				return pIdAnagrafico;
			}
			return pIdAnagrafico.Substring(1);
		}
        
		private bool _selected;
        
		public bool Selected
		{
			get {return _selected;}
			set {_selected = value;}
		}
        
		#region ICustomer Members
		private string _denominazione;
        
		public string Denominazione
		{
			get
			{
				// Falls back to Description until a non-empty value is assigned, so the result
				// follows the subject type and the names. Assigning "" or null brings the fallback
				// back.
				if(string.IsNullOrEmpty(_denominazione)) return Description;
				return _denominazione;
			}

			set { _denominazione =value;}
		}

		/// <summary>
		/// Each Italian-named ICustomer property reads and writes the same field as its English
		/// counterpart, so IsEqual sees the same values through either name.
		/// </summary>
		public string Cognome
		{
			get{return Surname;}
			set{Surname=value;}
		}

		public string Nome
		{
			get{return Name;}
			set{Name=value;}
		}

		public string CodFisc
		{
			get{return FiscalCode;}
			set{FiscalCode=value;}
		}

		public string PIva
		{
			get{return VatNumber;}
			set{VatNumber=value;}
		}

		public string TipoSoggetto
		{
			get{return SubjectType;}
			set{SubjectType=value;}
		}

		public string RagioneSociale
		{
			get{return CompanyName;}
			set{CompanyName=value;}
		}

		#endregion
		#region IValidityRange Members
        
		private NullableDatetime _startDate=new NullableDatetime();
        
		private NullableDatetime _endDate= new NullableDatetime();

		public DateTime? StartDate
		{
			get
			{
				return  _startDate.Get();  
			}
			set
			{
				this._startDate.Set(value);
			}
		}

		public DateTime? EndDate
		{
			get
			{
				return _endDate.Get();
			}
			set
			{
				_endDate.Set(value);
			}
		}

		public bool IsValidAt(DateTime pDate)
		{
			bool ret=false;
			// A missing start date means open in the past, and a missing end date means open in
			// the future. Both bounds are inclusive and compared by date only, so with start and
			// end on the same day D, any time on day D is valid and the next day is not.
			if(!this._startDate.HasValue || this._startDate.Get().Value.Date <=pDate.Date)
				if(this._endDate.HasValue)  ret = (this._endDate.Get().Value.Date>=pDate.Date);
				else ret= true;
                
			return ret;
		}

		public ValidityRange.IntervalLimitEnum IntervalLimit
		{
			get
			{
				// The classification is delegated to ValidityRange.IntervalLimitGet, with this
				// object passed as the IValidityRange.
				return ValidityRange.IntervalLimitGet(this);
			}
		}
		#endregion
		
		/// <summary>
		/// Gestisce il confronto fra la soggetto richiamante la funzione ed un soggetto passato come parametro
		/// I criteri sono 
		///  - comparo per NumeroAnagrafica
		///  - comparo per NumeroAnagrafica + SubjectTypeAndCode
		///  - comparo per NumeroAnagrafica + SubjectTypeAndCode + AllCampi se diversi rispetto al nulla
		/// </summary>
		/// <param name="customer">Cliente da comparare</param>
		/// <param name="compare"> Criterio di confronto</param>
		/// <returns></returns>
		public bool IsEqual(ICustomer customer, CustomerCompareEnum compare)
		{
			// A null customer compares unequal under every criterion, and in that case no
			// exception is thrown even for an unsupported criterion. Otherwise ret starts true and
			// each check of the chosen criterion is ANDed into it. Strings are compared exactly,
			// with no trimming and case-sensitively. Two customers that both lack a code or a type
			// both yield "" for SubjectTypeAndCode, so they match on that criterion.
			bool ret=false;
			if(customer!=null)
			{
				ret=true;
				ICustomer mycustomer=this;
				switch (compare)
				{
					case CustomerCompareEnum.serialId:
						ret &= (mycustomer.SerialId == customer.SerialId);
						break;
					case CustomerCompareEnum.subjectTypeandCode:
						ret &= (mycustomer.SubjectTypeAndCode == customer.SubjectTypeAndCode);
						break;
						
					case CustomerCompareEnum.complete:
						ret &= (mycustomer.SubjectTypeAndCode == customer.SubjectTypeAndCode);
						ret &= (mycustomer.Cognome == customer.Cognome);
						ret &= (mycustomer.Nome == customer.Nome);
						ret &= (mycustomer.RagioneSociale == customer.RagioneSociale);
						ret &= (mycustomer.CodFisc == customer.CodFisc);
						ret &= (mycustomer.PIva == customer.PIva);
						break;
					default:
						throw new NotImplementedException("IsEqual: compare = " + compare);
				}
			}
			return ret;
		}
	}
}
