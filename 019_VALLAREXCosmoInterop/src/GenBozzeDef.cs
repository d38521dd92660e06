/*
 * Holds result and report types for draft processing and converts them to and from XML.
 * FinalizeDraftResult is the outer record: it keeps a result code, message, exception and a
 * GenBozzeDefResultBozzaList. Each GenBozzeDefResultBozza in that list carries an Id table and a
 * GenBozzeDefResultRighiBozza of per-row GenBozzeDefResultCheckRigo entries. ToXml walks this tree
 * top-down, each level creating its own element and appending its children's, and FillFromXml
 * rebuilds it level by level from nodes with the expected names. FinalizeDraftsGetRowsResult
 * renders drafts and their billable rows as a fixed-width text listing, and
 * DraftGenerateAndFinalizeResult merges draft ids from a generation step and a finalize step.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using StudioClassesUtils = VALLAREX.Utils;
using VALLAREX.Utils;

using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ActionOption
    {
        /// <summary>
        /// Indica che se possibile e se abilitato da PlugInFeatures, verrà aggiornata la data sui documenti di origine
        /// </summary>
        public bool UpdateDateMovRif;
    }

	/// <summary>
	/// A list of GenBozzeDefResultBozza built on ArrayList, where only the indexer is typed. Add
	/// and foreach still accept any object, and the getter throws InvalidCastException on an
	/// element of another type.
	/// </summary>
	[Serializable]
	public class GenBozzeDefResultBozzaList : ArrayList
	{
		public new GenBozzeDefResultBozza this[int index] 
		{
			get 
			{
				return (GenBozzeDefResultBozza)base[index] ; 
			}	
			set 
			{
				base[index] = value ; 
			}
		}		
	}

    /// <summary>
    /// An ArrayList whose elements ToString casts to DraftGetRowsResult, one per draft, each
    /// holding its rows to bill as DraftGetRowsItem objects. Any other element type makes ToString
    /// throw InvalidCastException.
    /// </summary>
    [Serializable]
    public class FinalizeDraftsGetRowsResult : ArrayList
    {

        [Serializable]
        public class DraftGetRowsResult
        {
            public BozzaElab Draft;
            public ArrayList RowsToBill = new ArrayList();
        }

        [Serializable]
        public class DraftGetRowsItem
        {
            public int DraftRowId;
            public DraftRowTypeEnum RowType;
            public string Description;
            public DateTime Date;
            public string ServiceCode;
            public string CalcType;
            public int? PracticeId;
            public int? ActivityId;
            public int? TaskId;
        }

        /// <summary>
        /// Formats a nullable int for the listing. A null value yields as many spaces as the format
        /// string has characters; otherwise the format is applied. So 42 with "0000000" gives
        /// "0000042" and null gives seven spaces, while a value with more digits than the format
        /// prints in full and widens the column.
        /// </summary>
        private string NllblInt2String( int? pValue, string pFormat)
        {
            if (pValue == null)
                return new string(' ', pFormat.Length );
            return ((int)pValue).ToString(pFormat); 
                
        }

        /// <summary>
        /// Pads a string on the right to pPR characters, and null gives pPR spaces. PadRight never
        /// truncates, so "ABCDEFGH" with width 6 stays eight characters long.
        /// </summary>
        private string String2String(string pValue, int pPR)
        {
            if (pValue == null)
                return new string(' ', pPR);
            return pValue.PadRight(pPR);
        }

        /// <summary>
        /// Builds the listing: for each draft a header with Draft.AnnoNr and a blank line, then one
        /// fixed-width line per row, then a dashed separator. Draft must be non-null for every
        /// element.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DraftGetRowsResult dResult in this)
            {
                sb.Append("Draft: " + dResult.Draft.AnnoNr.ToString());
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                int indexR = 1;
                foreach (DraftGetRowsItem dItem in dResult.RowsToBill)
                {
                    sb.Append(indexR.ToString("000"));
                    // The seven-digit row id follows the three-digit prefix with no space, so
                    // prefix 001 and row 42 print as 0010000042.
                    sb.Append(dItem.DraftRowId.ToString("0000000"));
                    sb.Append(" ");
                    sb.Append(NllblInt2String(dItem.PracticeId,"0000000"));
                    sb.Append(" ");
                    sb.Append(NllblInt2String(dItem.ActivityId, "0000000"));
                    sb.Append(" ");
                    sb.Append(NllblInt2String(dItem.TaskId, "0000000"));  
                    sb.Append(" ");
                    sb.Append(String2String(dItem.ServiceCode, 6));
                    sb.Append(String2String(DraftRowType.RowType2String(dItem.RowType),2));
                    sb.Append(String2String(dItem.CalcType,2));
                    // Date.Date drops the time of day. The short date format follows the current
                    // culture and is padded to at least nine characters before the free-text
                    // description.
                    sb.Append(dItem.Date.Date.ToShortDateString().PadRight(9));
                    sb.Append(dItem.Description);
                    sb.Append(Environment.NewLine);

                }
                sb.Append("--------------------");
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();

        }
    }

	/// <summary>
	/// One draft's outcome. A ResultItem supplies Result, ResultCode and the Id key table, and
	/// ResultRighi holds the per-row results. KEY_ID_BOZZAID has the same text as the key
	/// GetDraftIndexes reads from Id.
	/// </summary>
	[Serializable]
	public class GenBozzeDefResultBozza : IResult 
	{
		public const string KEY_ID_BOZZAID = "bozzaid";
		public const string KEY_ID_BOZZAANNO = "bozzaanno";
		public const string KEY_ID_BOZZANR = "bozzanr";
		
		public const string XML_ROOT = "bozza";
		public const string XML_ATT_IDKEYS = "idkeys";
		
		private GenBozzeDefResultRighiBozza _resultRighiBozza;
		
		/// <summary>
		/// Informazioni relative al singolo evento
		/// </summary>
		private ResultItem _result = new ResultItem() ; 
		
		public GenBozzeDefResultBozza()
		{
			
		}
		
		public GenBozzeDefResultBozza( System.Xml.XmlNode n) 
		{
			FillFromXml( n ) ; 
		}

		
		public ResultItemBase.ResultCodeEnum Result
		{
			get 
			{
				return _result.Result ; 
			}
			set 
			{
				_result.Result = value ; 
			}
		}
		
		public int? ResultCode
		{
			get 
			{
				return _result.ResultCode ; 
			}
			set
			{
				_result.ResultCode = value;
			}
		}
		
		/// <summary>
		/// Exposes _result.Id and has no setter; FillFromXml adds parsed keys to whatever table
		/// this returns.
		/// </summary>
		public Hashtable Id
		{
			get 
			{
				return  _result.Id ; 
			}
		}

		public GenBozzeDefResultRighiBozza ResultRighi
		{
			get 
			{
				return _resultRighiBozza;
			}
			set
			{
				_resultRighiBozza = value ; 
			}
		}
		
		
		/// <summary>
		/// Writes a bozza element whose idkeys attribute joins the Id entries as key=value,
		/// separated by commas, in Hashtable enumeration order, and then appends the rows element.
		/// Id {bozzaid: 12, bozzanr: 5} becomes "bozzaid=12,bozzanr=5" or the reverse order, and an
		/// empty Id passes an empty string for idkeys.
		/// </summary>
		public System.Xml.XmlNode ToXml( System.Xml.XmlDocument d )
		{
			System.Xml.XmlNode n = d.CreateElement( XML_ROOT ) ;
			System.Text.StringBuilder sb = new System.Text.StringBuilder() ;
			if( Id.Count > 0)
			{
				bool first = true ;
				foreach(object s in Id.Keys )
				{
					if( first )
					{
						first = false ;
					}
					else
					{
						sb.Append(",");
					}
					sb.Append( s + "=" + Id[ s ].ToString() );
				}
			}
			StudioClassesUtils.XMLHelper.AttributeAppend( d ,n, XML_ATT_IDKEYS, sb.ToString());
			
			
			GenBozzeDefResultRighiBozza rr = ResultRighi ;
			

			// ResultRighi is dereferenced here, so it must be set before ToXml is called.
			n.AppendChild( rr.ToXml( d ) ) ;
			
			
			return n ; 
		}
		
		/// <summary>
		/// Only a node named bozza is read; null or any other node leaves the object unchanged.
		/// Parsed Id values stay strings, so bozzaid=12 is stored as "12", and entries are added to
		/// the existing Id without clearing it first.
		/// </summary>
		public void FillFromXml( System.Xml.XmlNode n )
		{
			if( n != null && n.Name == XML_ROOT )
			{
				string idk = StudioClassesUtils.XMLHelper.AttributeValueGet( n, XML_ATT_IDKEYS) ;

				string[] ids = idk.Split( new char[] {','} ); 
				
				foreach( string id in ids )
				{
					if( !String.IsNullOrEmpty( id ))
					{
						string[] pairs = id.Split( new char[] {'='});
						// Pairs that do not split into exactly two parts are dropped. An entry
						// with no '=', or whose value contains '=', is skipped, and a value
						// containing ',' is cut at the comma when read back.
						if( pairs.Length == 2 )
						{
							// Hashtable.Add throws ArgumentException if a key appears twice in
							// idkeys or is already present in Id.
							Id.Add( pairs[0], pairs[1]  ) ; 
						}
					}
				}
				
				// A missing righi child leaves ResultRighi as it was, which on a fresh object is
				// null.
				XmlNode rNode = n.SelectSingleNode("righi");
				
				if( rNode != null )
				{
					ResultRighi = new GenBozzeDefResultRighiBozza( rNode );
				}
				
		
			}
			
		}		
		
		
		
	}


    /// <summary>
    /// Holds row results keyed by int in a Hashtable. FillFromXml keys each
    /// GenBozzeDefResultCheckRigo by its IdRigoBozza, and ToXml writes the rows back in Hashtable
    /// enumeration order, which need not match insertion order.
    /// </summary>
    [Serializable]
    public class GenBozzeDefResultRighiBozza
    {
        public const string XML_ROOT = "righi";

        private Hashtable _data = new Hashtable();

        public GenBozzeDefResultRighiBozza()
        {

        }

        public GenBozzeDefResultRighiBozza(System.Xml.XmlNode n)
        {
            FillFromXml(n);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when the key is already present, so each row id
        /// can be added only once.
        /// </summary>
        public void AddItem(int key, GenBozzeDefResultCheckRigo value)
        {
            _data.Add(key, value);
        }

        /// <summary>
        /// Returns null for an unknown key, because the Hashtable indexer gives null and the cast
        /// accepts it.
        /// </summary>
        public GenBozzeDefResultCheckRigo GetItem(int key )
        {
            return (GenBozzeDefResultCheckRigo)_data[key];
        }

        public void RemoveItem(int key)
        {
            _data.Remove(key);
        }

        /// <summary>
        /// Returns the Hashtable's own key collection, which reflects later adds and removes;
        /// changing the table while enumerating these keys throws.
        /// </summary>
        public ICollection GetKeys()
        {
            return _data.Keys;
        }

        public System.Xml.XmlNode ToXml(System.Xml.XmlDocument d)
        {
            System.Xml.XmlNode n = d.CreateElement(XML_ROOT);
            foreach (GenBozzeDefResultCheckRigo r in _data.Values)
            {
                n.AppendChild(r.ToXml(d));
            }
            return n;
        }

        public void FillFromXml(System.Xml.XmlNode n)
        {
            if (n != null && n.Name == XML_ROOT)
            {
                XmlNodeList nodeList = n.SelectNodes("rigo");
                foreach (XmlNode rNode in nodeList)
                {
                    GenBozzeDefResultCheckRigo r = new GenBozzeDefResultCheckRigo(rNode);
                    // Adds to any rows already held, so two rigo nodes with the same IdRigoBozza
                    // make AddItem throw.
                    AddItem(r.IdRigoBozza, r);
                }
            }
        }
    }

	/// <summary>
	/// Risultato dell'elaborazione relativo all'esecuzione del piano 
	/// alla data specificata
	/// </summary>
	[Serializable]
	public class FinalizeDraftResult : IResult 
	{
		/// <summary>
		/// Result, Message and Exception live in a ResultItem, ResultCode in its own NullableInt,
		/// and the per-draft results in BozzaResultList. The negative RESULT_ constants are not
		/// referenced anywhere in this file.
		/// </summary>
		public const int RESULT_NESSUN_RIGO_TRAVASATO  = -100 ;
		public const int RESULT_PLUGINERRORS = -101;		
		public const int RESULT_GENERIC_ERROR = -1 ;
        // Elementi che costituiscono il risultato da usare con il remoting XML Serializer
        public const string XML_ROOT = "finalizedraft";
        public const string XML_ATT_RESULT = "result";
        public const string XML_ATT_RESULTCODE = "resultcode";
        public const string XML_ATT_MESSAGE = "message";
        public const string XML_ATT_EXCEPTION = "exception";
        public const string XML_ROWS = "bozze";
        public ResultItemBase.ResultCodeEnum Result
		{
			get 
			{
				return _result.Result ; 
			}			
			set 
			{
				_result.Result = value ; 
			}
		}
		
		/// <summary>
		/// Unlike in GenBozzeDefResultBozza, this ResultCode is kept in _resultCode rather than in
		/// _result, so the ResultItem's own code is not touched here.
		/// </summary>
		public int? ResultCode
		{
			get 
			{
				return _resultCode.Get();
			}
			set
			{
				_resultCode.Set( value ) ; 
			}
		}
		
		/// <summary>
		/// Delegates to the static ResultItemBase.SetResult for the item passed in; this object
		/// changes only if it is that item.
		/// </summary>
		public void SetResult( IResult presultItem , VALLAREX.Cosmo.Interop.ResultItemBase.ResultCodeEnum perrCode )
		{
			VALLAREX.Cosmo.Interop.ResultItemBase.SetResult( presultItem, perrCode );
		}
		
		public string Message 
		{
			get 
			{
				return _result.Message ; 
			}
			set 
			{ 
				_result.Message = value ; 
			}
		}
		
		public Exception Exception
		{
			get 
			{
				return _result.Exception ; 
			}
			set
			{
				_result.Exception = value ; 
			}
		}
		
		public GenBozzeDefResultBozzaList BozzaResultList 
		{
			get 
			{ 
				return _bozzaResultList ; 
			}
			set
			{ 
				_bozzaResultList = value ; 
			}
		}

		/// <summary>
		/// There is no setter, but callers can still fill the ArrayList itself. ToString and ToXml
		/// do not write it.
		/// </summary>
		public ArrayList GlobalErrors
		{
			get 
			{ 
				return _globalErrors ; 
			}
		}
	
		private ResultItem _result = new ResultItem();
		
		protected NullableInt _resultCode = new NullableInt() ;
		
		private GenBozzeDefResultBozzaList _bozzaResultList = new GenBozzeDefResultBozzaList() ; 
		
		private ArrayList _globalErrors = new ArrayList();

		/// <summary>
		/// Produces a single line: Result, then Message and Exception when present, then for each
		/// draft its Id pairs and each row's key/value pairs between markers. Example: "Result =
		/// success&lt; ResultRighi [0] &gt; bozzaid=12 [ 7,note = x ]  &lt;/ ResultRighi [0] &gt;
		/// ". Every draft needs a non-null ResultRighi.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("Result = " + Result.ToString() );
			if( this.Message != null && this.Message != String.Empty)
			{
				s.Append(", ");
				s.Append( "Message = " + this.Message );
			}
			
			if( this.Exception != null )
			{
				s.Append(", ");
				s.Append( "Exception = " + this.Exception.ToString() );
			}
			int index = 0 ; 
			foreach( GenBozzeDefResultBozza b in BozzaResultList )
			{
				s.Append( "< ResultRighi ["+ index + "] > " );	

                if (b.Id.Count > 0)
                {
                    bool first = true;
                    foreach (object key in b.Id.Keys)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            s.Append(", ");
                        }
                        s.Append(key + "=" + b.Id[key].ToString());
                    }
                }

				foreach( int righi in b.ResultRighi.GetKeys() )
				{
					// foreach casts each row key to string, so a row's key collection must hold
					// only strings.
					foreach( string key in b.ResultRighi.GetItem( righi ).GetKeys() )
					{
						string values = b.ResultRighi.GetItem( righi ).GetItem( key ) ;
						
						s.Append( " [ " + righi.ToString() + "," + key.ToString() + " = " + values + " ] " );
					}
				}

				s.Append(" </ ResultRighi [" +index  + "] > " ) ; 
				index ++ ; 
			}
			
			return s.ToString() ;
			
		}

        /// <summary>
        /// Always writes the result attribute. It writes resultcode only when set, message only
        /// when non-empty and the exception as its ToString text, then a bozze element that is
        /// present even when BozzaResultList is empty.
        /// </summary>
        public XmlNode ToXml(XmlDocument d)
        {
            XmlNode n = d.CreateElement(XML_ROOT);

            StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_ATT_RESULT, StudioClassesUtils.XMLHelper.AttributeEnumWrite(this.Result));
            if (this.ResultCode != null)
            {
                StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_ATT_RESULTCODE, StudioClassesUtils.XMLHelper.AttributeEnumWrite(this.ResultCode));
            }

            if (this.Message != null && this.Message != string.Empty)
            {
                StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_ATT_MESSAGE, this.Message);
            }

            if (this.Exception != null)
            {
                StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XML_ATT_EXCEPTION, this.Exception.ToString());
            }

            XmlNode rowsNode = d.CreateElement(XML_ROWS);
            n.AppendChild(rowsNode);
            foreach (GenBozzeDefResultBozza bozza in this.BozzaResultList)
            {
                XmlNode rowNode = bozza.ToXml(d);
                rowsNode.AppendChild(rowNode);
            }

            return n;

        }

        /// <summary>
        /// Reads only a node named finalizedraft. Drafts under bozze/bozza are appended to
        /// BozzaResultList without clearing it, and GlobalErrors is not read.
        /// </summary>
        public void FillFromXml(XmlNode n)
        {
            if (n != null && n.Name == XML_ROOT)
            {
                Result = ResultItemBase.XmlReadResult(n, XML_ATT_RESULT, ResultItemBase.ResultCodeEnum.success);
                ResultCode = StudioClassesUtils.XMLHelper.AttributeNIntRead(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XML_ATT_RESULTCODE));
                Message = StudioClassesUtils.XMLHelper.AttributeValueGet(n, XML_ATT_MESSAGE);
                // Exception always becomes a new Exception holding the saved text, even when the
                // attribute is absent. The original type and stack trace are not restored, and
                // Exception is never null after reading.
                Exception = new Exception(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XML_ATT_EXCEPTION));

                XmlNode rowsNode = n.SelectSingleNode(XML_ROWS);
                if (rowsNode != null)
                {
                    XmlNodeList l = rowsNode.SelectNodes("bozza");
                    foreach (XmlNode bozzaNode in l)
                    {
                        GenBozzeDefResultBozza b = new GenBozzeDefResultBozza(bozzaNode);
                        this.BozzaResultList.Add(b);
                    }
                }
            }

        }
	}

    [Serializable]
    public class DraftGenerateAndFinalizeResult
    {
        /// <summary>
        /// Risultato elaborazione di generazione bozze
        /// </summary>
        public ResultItemGenBozzaResult GenResult;

        /// <summary>
        /// Risultato dell'elaborazione di spostamento in contabilità
        /// </summary>
        public FinalizeDraftResult  FinalizeResult;

        /// <summary>
        /// Restituisce tutti gli id delle bozze processate, dalla generazione e non
        /// </summary>
        public List<int> GetDraftIndexes()
        {
            // Finalize ids come first and are kept as found, duplicates included; generation ids
            // are appended only when not already in the list. For example, finalize [3, 5] and
            // generation [5, 8] give [3, 5, 8]. Either result may be null and is then skipped.
            List<int> list = new List<int>();
            // Costruisco l'elenco delle bozze generate e non
            if (this.FinalizeResult != null)
            {
                foreach (GenBozzeDefResultBozza r in this.FinalizeResult.BozzaResultList)
                {
                    // This expects an int or a numeric string under "bozzaid". Any other value
                    // stored there makes the conversion throw.
                    list.Add(Convert.ToInt32(r.Id["bozzaid"]));
                }
            }

            if (this.GenResult != null)
            {
                foreach (int i in this.GenResult.BozzeIdList)
                {
                    // IndexOf scans the list, so each generated id costs time in proportion to the
                    // list's current length.
                    if (list.IndexOf(i) < 0)
                        list.Add(i);
                }
            }
            return list;
        }
    }


}
