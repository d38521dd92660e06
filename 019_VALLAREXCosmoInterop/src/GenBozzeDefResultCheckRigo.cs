/*
 * Represents one checked draft row and round-trips it through XML: a result code, a row id, an
 * optional date, a description, a string key-value table and a list of links to other draft rows.
 * ToXml writes a 'rigo' element whose data child holds one item per table entry and whose last
 * child is the link list. FillFromXml reads the same shape back. The nested reference type reuses
 * RigoBozzaStato for a linked row's fields and adds its own result code, written before the
 * inherited attributes.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using static VALLAREX.Cosmo.Interop.StudioClassesUtils;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class GenBozzeDefResultCheckRigo
	{
		public const string ESITO_TRAVASO = "Esito";
		public const string ESITO_TRAVASO_NONELAB = "N";
		public const string ESITO_TRAVASO_OK = "O";
		public const string ESITO_TRAVASO_NONTRAV = "K";
		public const string ESITO_TRAVASO_NONTRAVDESCRITTIVO = "d";
		public const string CHECK_TRAVASO_ID = "Chk";
		public const string CHECK_TRAVASO_DESC = "ChkDesc";
		public const string CHECK_EXTERNALLINK = "extlink";
		public const string CHECK_EXTERNALLINK_WRN = "Extl_WRN";
		public const string CHECK_EXTERNALLINK_OK = "Extl_OK";
		public const string CHECK_EXTERNALLINK_ERR = "Extl_ERR";

		public const string XML_ROOT = "rigo";
		public const string XML_ATT_IDRIGOBOZZA = "idrigobozza";
		public const string XML_ATT_Result = "result";
		public const string XML_ATT_Date = "date";
		public const string XML_ATT_Desc = "desc";
		public const string XML_DATA = "data";
		public const string XML_DATAITEM = "item";
		public const string XML_ATT_DATAITEMKEY = "key";
		public const string XML_ATT_DATAITEMVALUE = "value";

		private ResultItemBase.ResultCodeEnum _result;
		private int _idRigoBozza;
		private NullableDatetime _date = new NullableDatetime();
		private string _desc;
		/// <summary>
		/// Keys and values are strings, since entries enter only through AddItem or FillFromXml.
		/// ToXml relies on this when it casts each value to string.
		/// </summary>
		private Hashtable _data = new Hashtable();

		private CheckExternIdReferenceList _externalIdReferenceList = new CheckExternIdReferenceList();


		public GenBozzeDefResultCheckRigo()
		{
		}

		public GenBozzeDefResultCheckRigo(XmlNode n)
		{
			FillFromXml(n);
		}

		public ResultItemBase.ResultCodeEnum Result
		{
			get { return _result; }
			set { _result = value; }
		}

		public int IdRigoBozza
		{
			get { return _idRigoBozza; }
			set { _idRigoBozza = value; }
		}

		public DateTime? Date
		{
			get { return _date.Get(); }
			set { _date.Set(value); }
		}

		public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		/// <summary>
		/// Returns null when the key is absent, as the Hashtable indexer does.
		/// </summary>
		public string GetItem(string key)
		{
			return (string)_data[key];
		}
		/// <summary>
		/// Hashtable.Add throws ArgumentException on a duplicate key, so replacing a value needs
		/// RemoveItem first.
		/// </summary>
		public void AddItem(string key, string value)
		{
			_data.Add(key, value);
		}
		public void RemoveItem(string key)
		{
			_data.Remove(key);
		}
		public ICollection GetKeys()
		{
			return _data.Keys;
		}

		/// <summary>
		/// Writes 'Id = ' and the row id, then each data entry as 'key = value', then 'ExternalId
		/// link = ' with the linked row ids joined by commas, e.g. '3,9'.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Id = ");
			sb.Append(IdRigoBozza.ToString());
			sb.Append(" ");
			foreach (object key in _data.Keys)
			{
				sb.Append(key.ToString());
				sb.Append(" = ");
				sb.Append(_data[key].ToString());
			}
			if (_externalIdReferenceList != null && _externalIdReferenceList.Count > 0)
			{
				string sep = "";
				sb.Append("ExternalId link = ");
				foreach (CheckExternIdReference each in _externalIdReferenceList)
				{
					sb.Append(sep);
					sb.Append(each.IdRigoBozza.ToString());
					sep = ",";
				}
			}
			return sb.ToString();
		}

		// external links
		public CheckExternIdReferenceList ExternalIdReferenceList
		{
			get{ return _externalIdReferenceList; }
		}

		
		// Xml
		public XmlNode ToXml(XmlDocument d)
		{
			XmlNode n = d.CreateElement(XML_ROOT);
			// The date goes through the Thicks helpers on both write and read, so both sides must
			// keep using that matching pair.
			XMLHelper.AttributeAppend(d, n, XML_ATT_IDRIGOBOZZA, XMLHelper.AttributeIntWrite(_idRigoBozza));
			XMLHelper.AttributeAppend(d, n, XML_ATT_Result, XMLHelper.AttributeEnumWrite(Result));
			XMLHelper.AttributeAppend(d, n, XML_ATT_Date, XMLHelper.AttributeDateWriteAsThicks(Date));
			XMLHelper.AttributeAppend(d, n, XML_ATT_Desc, _desc);

			XmlNode data = d.CreateElement(XML_DATA);
			n.AppendChild(data);
			foreach(string key in _data.Keys)
			{
				XmlNode ni = d.CreateElement(XML_DATAITEM);
				data.AppendChild(ni);
				XMLHelper.AttributeAppend(d, ni, XML_ATT_DATAITEMKEY, key);
				XMLHelper.AttributeAppend(d, ni, XML_ATT_DATAITEMVALUE, (string)_data[key]);
			}
			// The link list element is appended even when the list is empty.
			n.AppendChild(_externalIdReferenceList.ToXml(d));

			return n;
		}
		public void FillFromXml(XmlNode n)
		{
			// A null node, or one not named 'rigo', is ignored and every field keeps its current
			// value.
			if (n != null && n.Name == XML_ROOT)
			{
				// -1 is passed as the default for the row id, and success as the default for the
				// result.
				_idRigoBozza = XMLHelper.AttributeIntRead(XMLHelper.AttributeValueGet(n, XML_ATT_IDRIGOBOZZA), -1);
				Result = ResultItemBase.XmlReadResult(n, XML_ATT_Result, ResultItemBase.ResultCodeEnum.success);
				Date = XMLHelper.AttributeDateReadAsThicks(XMLHelper.AttributeValueGet(n, XML_ATT_Date));
				_desc = XMLHelper.AttributeValueGet(n, XML_ATT_Desc);
				XmlNode data = n.SelectSingleNode(XML_DATA);
				if (data != null)
				{
					XmlNodeList items = data.SelectNodes(XML_DATAITEM);
					foreach (XmlNode item in items)
					{
						if (item.Name == XML_DATAITEM)
						{
							// Entries are added to the existing table, so filling the same object
							// twice, or reading XML with a repeated key, throws on the duplicate.
							_data.Add(XMLHelper.AttributeValueGet(item, XML_ATT_DATAITEMKEY), XMLHelper.AttributeValueGet(item, XML_ATT_DATAITEMVALUE));
						}
					}
					XmlNode externalLinks = n.SelectSingleNode(CheckExternIdReferenceList.XML_ROOT);
					if (externalLinks != null)
					{
						// Replaces the link list with a fresh one read from the node, so a list
						// obtained earlier from ExternalIdReferenceList is no longer the one this
						// row holds.
						_externalIdReferenceList = new CheckExternIdReferenceList(externalLinks);
					}
				}
			}
		}
	
		[Serializable]
		public class CheckExternIdReferenceList : ArrayList
		{
			public const string XML_ROOT = "checkExternIdReferenceList";
			
			public CheckExternIdReferenceList()
			{
			}

			public CheckExternIdReferenceList(XmlNode n)
			{
				FillFomXml(n);
			}

			public ArrayList GetIdList()
			{
				ArrayList ret = new ArrayList();
				foreach (CheckExternIdReference each in this)
				{
					ret.Add(each.IdRigoBozza);
				}
				return ret;
			}

			// Xml
			public XmlNode ToXml(XmlDocument d)
			{
				XmlNode n = d.CreateElement(XML_ROOT);
				foreach (CheckExternIdReference each in this)
				{
					n.AppendChild(each.ToXml(d));
				}
				return n;
			}
			/// <summary>
			/// Appends to whatever the list already holds, and takes only direct children named
			/// checkExternIdReference.
			/// </summary>
			public void FillFomXml(XmlNode n)
			{
				if (n != null && n.Name == XML_ROOT)
				{
					XmlNodeList each = n.SelectNodes(CheckExternIdReference.XML_ROOT);
					foreach (XmlNode eachNode in each)
					{
						this.Add(new CheckExternIdReference(eachNode));
					}
				}
			}
		}
		[Serializable]
		public class CheckExternIdReference : RigoBozzaStato
		{
			public const string XML_ROOT = "checkExternIdReference";
			public const string XML_ATT_Result = "result";
			private ResultItemBase.ResultCodeEnum _result;

			public CheckExternIdReference(int pId)
				: base()
			{
				IdRigoBozza = pId;
			}

			/// <summary>
			/// Copies the state fields of another row. The reference id list is cleared and
			/// refilled, so this object keeps its own ArrayList rather than sharing the source's
			/// list object.
			/// </summary>
			public CheckExternIdReference(IRigoBozzaStato pStato)
			{
				this.ExternalId = pStato.ExternalId;
				this.ParcellaNr = pStato.ParcellaNr;
				this.ParcellaData = pStato.ParcellaData;
				this.ImportoUnitario = pStato.ImportoUnitario;
				this.ParcellaQuantita = pStato.ParcellaQuantita;
				this.ImportoTotale = pStato.ImportoTotale;
				this.IdRigoBozza = pStato.IdRigoBozza;

				this._idmovRiferimento.Clear();
				this._idmovRiferimento.AddRange(pStato._idmovRiferimento);
				this._bozzaid = pStato._bozzaid;
				this._tiporigo = pStato._tiporigo;
			}

			public CheckExternIdReference(XmlNode n)
			{
				FillFromXml(n);
			}

			public ResultItemBase.ResultCodeEnum Result
			{
				get { return _result; }
				set { _result = value; }
			}

			// Xml
			public XmlNode ToXml(XmlDocument d)
			{
				XmlNode n = d.CreateElement(XML_ROOT);
				XMLHelper.AttributeAppend(d, n, XML_ATT_Result, XMLHelper.AttributeEnumWrite(Result));
				XmlComplete(d, n);
				return n;
			}
			public void FillFromXml(XmlNode n)
			{
				// The node name is checked here because the inherited _FillFromXml reads
				// attributes without checking it.
				if (n != null && n.Name == CheckExternIdReference.XML_ROOT)
				{
					Result = ResultItemBase.XmlReadResult(n, XML_ATT_Result, ResultItemBase.ResultCodeEnum.success);
					_FillFromXml(n);
				}
			}
		}

	}
}
