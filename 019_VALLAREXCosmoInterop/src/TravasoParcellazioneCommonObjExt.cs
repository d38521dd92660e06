/*
 * Lookup collections for subject master records valid over date ranges and for price lists of
 * services. TravasoParcellazioneMasterDataList finds a record by code and date through the
 * inherited ValidityRange check. TravasoParcellazioneServiceCodesList finds a price list by code,
 * then a service inside it with or without a date. Its Filter method builds a new list holding
 * deep copies of only the requested price list and service pairs. Every search is a linear scan
 * returning the first match or null.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
	{
	/// <summary>
	/// travaso anagrafiche
	/// </summary>
	public class TravasoParcellazioneMasterData : ValidityRange
		{
		public TravasoParcellazioneMasterData()
			{
			}


		#region PUBLIC METHODS
		/// <summary>
		/// The key is the code followed by the start date's short date text, or a dash when there
		/// is no start date; ToShortDateString follows the current culture, so keys built under
		/// different cultures differ. Example: code S_1 with no start date gives S_1-.
		/// </summary>
		public string GetKey()
			{
			return (SubjectTypeAndCode + (this.StartDate.HasValue ? this.StartDate.Value.ToShortDateString() : "-"));
			}
		#endregion

		#region PUBLIC PROPERTIES
		private string _code;
		/// <remarks>Identificativo in formato Subject_Code</remarks>
		public string SubjectTypeAndCode
			{
			get { return (_code); }
			set { _code = value; }
			}

		private string _fiscalCode;
		public string FiscalCode
			{
			get { return (_fiscalCode); }
			set { _fiscalCode = value; }
			}

		private string _vat;
		public string Vat
			{
			get { return (_vat); }
			set { _vat = value; }
			}

		#endregion
		}

	/// <summary>
	/// collection
	/// </summary>
	public class TravasoParcellazioneMasterDataList : ArrayList, ITravasoParcellazioneMasterDataList
		{
		/// <summary>
		/// The cast throws InvalidCastException for an element of another type added through the
		/// untyped ArrayList methods.
		/// </summary>
		public TravasoParcellazioneMasterData this[int index]
			{
			get { return ((TravasoParcellazioneMasterData)(base[index])); }
			set { base[index]=value; }
			}

		/// <summary>
		/// this search into the main list
		/// </summary>
		/// <param name="pCode">SubjectTypeAndCode</param>
		/// <param name="pDate">date</param>
		public TravasoParcellazioneMasterData FindBySubjectTypeAndCode(string pCode, DateTime pDate)
			{
			// Returns the first record with this exact code whose validity range Contains the
			// date, passing true to the inherited check; null when none matches.
			TravasoParcellazioneMasterData found=null;
			foreach (TravasoParcellazioneMasterData masterdata in this)
				{
				if(masterdata.SubjectTypeAndCode==pCode && masterdata.Contains(pDate, true))
					{
					found=masterdata;
					break;
					}
				}
			return (found);
			}
		}
	/// <summary>
	/// PriceList
	/// </summary>
	[Serializable()]
	public class PriceListItem
		{
		public string Code;
		public string Description;
		public string FileName;
		public List<PrestazioneEx> ServiceCodeList = new List<PrestazioneEx>();

		/// <summary>
		/// Outside code must construct an item with a code and a description.
		/// </summary>
		private PriceListItem()
			{
			}
		public PriceListItem(string pCode, string pDescription)
			{
			this.Code = pCode;
			this.Description = pDescription;
			}

		/// <summary>
		/// Same scan as Find, but the service's own validity range must also contain the date; the
		/// first match in list order wins.
		/// </summary>
		public PrestazioneEx FindEx(string pServiceCode, DateTime pDate)
			{
			PrestazioneEx found=null;
			foreach (PrestazioneEx servCode in this.ServiceCodeList)
				{
				if(servCode.ServCode.CodicePrestazione==pServiceCode && servCode.ServCode.Contains(pDate, true))
					{
					found=servCode;
					break;
					}
				}
			return (found);
			}
		/// <summary>
		/// Matches by service code alone, so when several dated entries share one code the first in
		/// list order is returned.
		/// </summary>
		public PrestazioneEx Find(string pServiceCode)
			{
			PrestazioneEx found = null;
			foreach (PrestazioneEx servCode in this.ServiceCodeList)
				{
				if (servCode.ServCode.CodicePrestazione == pServiceCode)
					{
					found = servCode;
					break;
					}
				}
			return (found);
			}

		/// <summary>
		/// Returns object, so callers cast; each PrestazioneEx is copied through its own Clone and
		/// null entries stay null.
		/// </summary>
		public object Clone()
			{
			// copia profonda di se stesso
			PriceListItem returnValue=new PriceListItem(this.Code, this.Description);
			returnValue.FileName=this.FileName;
			foreach (PrestazioneEx servCode in this.ServiceCodeList)
				returnValue.ServiceCodeList.Add(servCode!=null ? (PrestazioneEx)servCode.Clone() : null);

			return (returnValue);
			}

		#region CLASSI SPECIFICHE
		public class PriceListItemQry
			{
			public string PriceListCode;
			public string ServiceCode;
			public PriceListItemQry()
				{
				}
			}
		#endregion
		}

	/// <summary>
	/// collection
	/// </summary>
	public class TravasoParcellazioneServiceCodesList : List<PriceListItem>
		{
		public TravasoParcellazioneServiceCodesList()
			{
			}
		#region FIND
		/// <summary>
		/// First price list with exactly this code, or null.
		/// </summary>
		public PriceListItem FindPL(string pServiceCodeListCode)
			{
			PriceListItem found=null;
			foreach (PriceListItem sc in this)
				{
				if(sc.Code==pServiceCodeListCode)
					{
					found=sc;
					break;
					}
				}
			return (found);
			}

		/// <summary>
		/// Null when either the price list or the service is missing.
		/// </summary>
		public PrestazioneEx FindServCode(string pServiceCodeListCode, string pServiceCode)
			{
			PrestazioneEx found=null;
			PriceListItem sc=FindPL(pServiceCodeListCode);
			if (sc!=null)
				{
				found=sc.Find(pServiceCode);
				}
			return (found);
			}

		public PrestazioneEx FindServCodeWDate(string pServiceCodeListCode, string pServiceCode, DateTime pDate)
			{
			PrestazioneEx found=null;
			PriceListItem sc=FindPL(pServiceCodeListCode);
			if(sc!=null)
				{
				found=sc.FindEx(pServiceCode, pDate);
				}
			return(found);
			}
		#endregion

		#region FILTER BY LIST OF PRICELISTCODE-SERVICECODE
		/// <summary>
		/// For each query, a pair already copied is skipped. Otherwise the first price list in this
		/// list with that code is cloned once, its service list emptied, and a clone of the
		/// requested service added if one is found. Example: queries (A,x), (A,y), (A,x) against A
		/// holding x, y and z give A with x then y. A known price list code with an unknown service
		/// still adds an empty price list; an unknown price list code adds nothing.
		/// </summary>
		public TravasoParcellazioneServiceCodesList Filter(List<PriceListItem.PriceListItemQry> pQryItems)
			{
			TravasoParcellazioneServiceCodesList returnValue=new TravasoParcellazioneServiceCodesList();

			foreach(PriceListItem.PriceListItemQry qryItem in pQryItems)
				{
				// Searching the result rather than this list is what makes repeated queries add
				// nothing.
				PrestazioneEx servCode = returnValue.FindServCode(qryItem.PriceListCode, qryItem.ServiceCode);

				if(servCode == null)
					{
					PriceListItem travPricelist = returnValue.FindPL(qryItem.PriceListCode);
					PriceListItem pricelist = null;
					foreach(PriceListItem pl in this)
						{
						if(pl.Code==qryItem.PriceListCode)
							{
							pricelist=pl;
							break;
							}
						}
					if(pricelist!=null)
						{
						if (travPricelist == null)
							{
							travPricelist = (PriceListItem)pricelist.Clone();
							travPricelist.ServiceCodeList.Clear();
							returnValue.Add(travPricelist);
							}
						PrestazioneEx servCodeOrig = pricelist.Find(qryItem.ServiceCode);
						if (servCodeOrig != null) travPricelist.ServiceCodeList.Add((PrestazioneEx)servCodeOrig.Clone());
						}
					}
				}

			return (returnValue);
			}
		#endregion
		}
	}
