/*
 * Holds grouping settings, keyed groups of row items and a selection filter. BozzaSelection4Gen
 * turns the filter and grouping into one compact XML element and back. GetXml writes one
 * short-named attribute per filter or grouping value that is set, skipping defaults and empty
 * lists. BuildFromXml reads those attributes onto a fresh BozzaSelection and BozzaRaggruppamento,
 * leaving defaults wherever an attribute is absent. Lists are comma-joined, dates are stored as
 * midnight ticks, and the customer list goes last so a length limit can drop it.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Linq;


namespace VALLAREX.Cosmo.Interop
	{
	/// <summary>
	/// Base holding the two grouping choices, both starting at nessuno, and an optional
	/// PrestIndexCombo that stays null until assigned; the fields are protected so the copy
	/// constructor of BozzaRaggruppamento can write them directly.
	/// </summary>
	[Serializable()]
	public class BozzaTipoRaggruppamento
		{
		protected RaggruppamentoBozzePraticaEnum		_raggruppamento = RaggruppamentoBozzePraticaEnum.nessuno;
		public RaggruppamentoBozzePraticaEnum TipoPratica
			{
			get { return (_raggruppamento); }
			set { _raggruppamento=value; }
			}

		protected RaggruppamentoBozzeNoPraticaEnum	_raggruppamentoNoPratica = RaggruppamentoBozzeNoPraticaEnum.nessuno;
		public RaggruppamentoBozzeNoPraticaEnum TipoNoPratica
			{
			get { return (_raggruppamentoNoPratica); }
			set { _raggruppamentoNoPratica=value; }
			}

		protected PrestIndexCombo _prestIndexCombo;
		public PrestIndexCombo PrestIndex
			{
			get { return (_prestIndexCombo); }
			set { _prestIndexCombo=value; }
			}

		}

	/// <summary>
	/// Adds to the base choices a date rule for grouping, starting at input, and an optional date.
	/// </summary>
	[Serializable()]
	public class BozzaRaggruppamento : BozzaTipoRaggruppamento
		{
		private RaggruppamentoBozzeTipoDataEnum		_dataRaggruppamento = RaggruppamentoBozzeTipoDataEnum.input;
		public RaggruppamentoBozzeTipoDataEnum RaggruppamentoData
			{
			get { return (_dataRaggruppamento); }
			set { _dataRaggruppamento=value; }
			}

		/// <summary>
		/// Data reads and writes through this wrapper's Get and Set rather than holding a DateTime?
		/// directly.
		/// </summary>
		private NullableDatetime	_data = new NullableDatetime();
		public DateTime? Data
			{
			get { return (_data.Get()); }
			set { _data.Set(value); }
			}

		#region interni
		/// <summary>
		/// Copies every setting from the source; the enums copy by value and PrestIndex is copied
		/// through its own Clone only when present, so the copy never shares a PrestIndexCombo with
		/// the source. A null source throws NullReferenceException on the first line.
		/// </summary>
		public BozzaRaggruppamento(BozzaRaggruppamento pBozzaRaggruppamento)
			{
			_data.Set(pBozzaRaggruppamento.Data);

			_dataRaggruppamento=pBozzaRaggruppamento.RaggruppamentoData;
			_raggruppamento=pBozzaRaggruppamento.TipoPratica;
			_raggruppamentoNoPratica=pBozzaRaggruppamento.TipoNoPratica;
			if (pBozzaRaggruppamento.PrestIndex!=null) _prestIndexCombo=pBozzaRaggruppamento.PrestIndex.Clone();
			}

		public BozzaRaggruppamento()
			{
			}
		/// <summary>
		/// clone
		/// </summary>
		public BozzaRaggruppamento Clone()
			{
			// copia profonda di se stesso
			BozzaRaggruppamento returnValue=new BozzaRaggruppamento(this);

			return (returnValue);
			}
		#endregion

		}

	/// <summary>
	/// Typed list whose own elements are the GruppoRighiBozza groups; GruppoRighi is a separate,
	/// initially empty ArrayList that none of the methods here read or fill.
	/// </summary>
	[Serializable()]
	public class RaggruppamentoRighiBozza : ArrayList
		{
		#region PUBLIC PROPERTIES
		private int _bozzaId;
		public int BozzaId
			{
			get { return (_bozzaId); }
			set { _bozzaId=value; }
			}

		private string		_clienteId;
		public string ClienteId
			{
			get { return (_clienteId); }
			set { _clienteId=value; }
			}

		private Movimento.EntityReferenceEnum _movementHook = Movimento.EntityReferenceEnum.undefined;
		public Movimento.EntityReferenceEnum MovementHook
			{
			get { return (_movementHook); }
			set { _movementHook=value; }
			}

		private ArrayList _gruppoRighi = new ArrayList();
		public ArrayList GruppoRighi
			{
			get { return (_gruppoRighi); }
			}

		/// <summary>
		/// The cast throws InvalidCastException if an element of another type was added through the
		/// untyped ArrayList methods; the foreach loops below cast each element the same way.
		/// </summary>
		public GruppoRighiBozza this[int index]
			{
			get { return ((GruppoRighiBozza)(base[index])); }
			set { base[index]=value; }
			}
		#endregion

		//ritorna i previsti (valorizzati) in base alla chiave
		public GruppoRighiBozza FindByKey(string pKey)
			{
			// Linear scan returning the first group whose Key equals pKey by ordinal string
			// comparison, or null when none matches; a null pKey matches a group whose Key is
			// null.
			GruppoRighiBozza found=null;
			foreach (GruppoRighiBozza gruppoRighiBozza in this)
				{
				if (gruppoRighiBozza.Key==pKey)
					{
					found=gruppoRighiBozza;
					break;
					}
				}
			return (found);
			}

		/// <summary>
		/// sort for each group of rows
		/// </summary>
		public void SortByDate()
			{
			// Sorts the rows inside each group; the order of the groups themselves is left
			// unchanged.
			foreach (GruppoRighiBozza gruppoRighiBozza in this)
				gruppoRighiBozza.SortByDate();
			}

		/// <summary>
		/// Cerca se c'e' almeno un gruppo che contiene piu' di un movimento
		/// </summary>
		/// <returns>true se trovato</returns>
		public bool Check4MoreThanOneInGroup()
			{
			// Stops at the first group holding two or more rows; an empty list, or one whose
			// groups each hold at most one row, gives false.
			bool found=false;
			foreach (GruppoRighiBozza gruppoRighiBozza in this)
				{
				if (gruppoRighiBozza.Count>1)
					{
					found=true;
					break;
					}
				}
			return (found);
			}
		}

	/// <summary>
	/// Typed list of ResultItemMovBase rows sharing one Key; the RighiBozza property is a separate
	/// list, not these elements.
	/// </summary>
	[Serializable()]
	public class GruppoRighiBozza : ArrayList
		{
		string _key;
		public string Key
			{
			get { return (_key); }
			set { _key=value; }
			}

		private ArrayList _righiBozza = new ArrayList();
		public ArrayList RighiBozza
			{
			get { return (_righiBozza); }
			}

		public ResultItemMovBase this[int index]
			{
			get { return ((ResultItemMovBase)(base[index])); }
			set { base[index]=value; }
			}

		/// <summary>
		/// ordina per data in ascending
		/// </summary>
		public void SortByDate()
			{
			// Exchange sort in place: for each position i every later row is compared and swapped
			// in when it falls on an earlier day, so position i ends with the earliest day among
			// the remaining rows. Cost grows with the square of the row count; zero or one row
			// does nothing.
			for (int i = 0; i < Count-1; i++)
				for (int j = i+1; j < Count; j++)
					{
					ResultItemMovBase swap;
					// Only the calendar day is compared, so time of day never causes a swap, and
					// rows on the same day may still change relative order through swaps with
					// other rows.
					if (this[i].Date.Date>this[j].Date.Date)
						{swap = this[i]; this[i] = this[j]; this[j] = swap;}
					}
			}
		}

	/// <summary>
	/// Pairs the filter and the grouping and converts both to and from one params element whose
	/// attribute names and values are the short codes below.
	/// </summary>
	[Serializable()]
	public class BozzaSelection4Gen
		{
		/// <summary>
		/// GetXml requires Params to be set, while a null Raggruppamento just omits the grouping
		/// attributes.
		/// </summary>
		public BozzaSelection				Params;
		public BozzaRaggruppamento	Raggruppamento;

		#region LETTURA / SCRITTURA XML LOCALE
		//compressing keys
		const string	XMLKEY_ALIAS = "AL";
		const string	XMLKEY_CLIENTE = "CL";
		const string	XMLKEY_SOGGFATT = "SF";
		const string	XMLKEY_TCR = "TC";
		const string	XMLKEY_TIPOPRATICA = "TP";
		const string	XMLKEY_MODELLO = "MO";
		const string	XMLKEY_PRATICANRDA = "PD";
		const string	XMLKEY_PRATICANRA = "PA";
		const string	XMLKEY_TIPOONORARIO = "TO";
		const string	XMLKEY_OPERATORE = "OP";
		const string	XMLKEY_PRESTAZIONE = "PT";
		const string	XMLKEY_MOVIMENTODA = "MD";
		const string	XMLKEY_MOVIMENTOA = "MA";
		const string	XMLKEY_RAGGRUPPAMENTO = "GR";
		/// <summary>
		/// These codes are attribute values, not names; GetXml and BuildFromXml use the same table,
		/// and an unknown value read back falls to the default branch or leaves the default.
		/// </summary>
		const string	KEY_TIPOONORARIO_CONSUNTIVO = "C";
		const string	KEY_TIPOONORARIO_FORFETTARIO = "F";
		const string	KEY_TIPOPRATICA_ADEMP = "A";
		const string	KEY_TIPOPRATICA_PROF = "P";

		const string	KEY_RAGGRUPPAMENTO_ATTIVITA = "gA";
		const string	KEY_RAGGRUPPAMENTO_ATTIVITALAVOROPRESTAZIONE = "gLP";
		const string	KEY_RAGGRUPPAMENTO_ATTIVITAPRESTAZIONE = "gAP";
		const string	KEY_RAGGRUPPAMENTO_PRESTAZIONE = "gP";

		const string	XMLKEY_RAGGRUPPAMENTODATA = "gDT";
		const string	KEY_RAGGRUPPAMENTODATA_BOZZA = "gDB";
		const string	KEY_RAGGRUPPAMENTODATA_PRIMO = "gDP";
		const string	KEY_RAGGRUPPAMENTODATA_ULTIMO= "gDU";
		const string	KEY_RAGGRUPPAMENTODATA_INPUT = "gDI";

		const string	XMLKEY_DATARAGGRUPPAMENTO = "DR";

		/// <summary>
		/// With no length limit the customer list is always written when it is non-empty.
		/// </summary>
		public string GetXml()
			{
			return(GetXml(int.MaxValue));
			}
		/// <summary>
		/// Builds the element detached from the document and returns only its OuterXml, with
		/// attributes in the order appended; maxlen only decides whether the customer list value is
		/// filled in.
		/// </summary>
		public string GetXml(int maxlen)
			{
			//valorizzazione
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode paramsNode = xmlDoc.CreateElement("params");
			XmlAttribute attributeNode = null;

			//parametri
			if (this.Params.Alias!=null) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_ALIAS); attributeNode.Value = this.Params.Alias.Serialize(); paramsNode.Attributes.Append(attributeNode); }
			if(!string.IsNullOrEmpty(this.Params.Soggettofatturante)) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_SOGGFATT); attributeNode.Value = this.Params.Soggettofatturante; paramsNode.Attributes.Append(attributeNode); }
			if(!string.IsNullOrEmpty(this.Params.TitolareCostiRicavi)) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_TCR); attributeNode.Value = this.Params.TitolareCostiRicavi; paramsNode.Attributes.Append(attributeNode); }
			// The tutte and tutti defaults write nothing, so on reading an absent attribute leaves
			// those same defaults in place.
			if(this.Params.TipoPratica!=StrutturaQry.TipoPraticaEnum.tutte) 
				{attributeNode = xmlDoc.CreateAttribute(XMLKEY_TIPOPRATICA); 
				switch (this.Params.TipoPratica)
					{
					case StrutturaQry.TipoPraticaEnum.adempimento:
						attributeNode.Value = KEY_TIPOPRATICA_ADEMP;
						break;
					case StrutturaQry.TipoPraticaEnum.professionali:
						attributeNode.Value = KEY_TIPOPRATICA_PROF;
						break;
					}
				paramsNode.Attributes.Append(attributeNode); }
			// Lists are comma-joined by ListOut, so an item must not contain a comma to come back
			// as the same item.
			if(this.Params.Modelli.Count>0) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_MODELLO); attributeNode.Value = ListOut(this.Params.Modelli.ToArray()); paramsNode.Attributes.Append(attributeNode); }
			if(this.Params.NrPraticaDa!=null) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_PRATICANRDA); attributeNode.Value = AnnoNrOut(this.Params.NrPraticaDa); paramsNode.Attributes.Append(attributeNode); }
			if(this.Params.NrPraticaA!=null) { attributeNode=xmlDoc.CreateAttribute(XMLKEY_PRATICANRA); attributeNode.Value = AnnoNrOut(this.Params.NrPraticaA); paramsNode.Attributes.Append(attributeNode); }
			if(this.Params.TipoOnorario!=StrutturaQry.TipoOnorarioEnum.tutti) 
				{attributeNode = xmlDoc.CreateAttribute(XMLKEY_TIPOONORARIO); 
				switch (this.Params.TipoOnorario)
					{
					case StrutturaQry.TipoOnorarioEnum.consuntivo:
						attributeNode.Value = KEY_TIPOONORARIO_CONSUNTIVO;
						break;
					case StrutturaQry.TipoOnorarioEnum.forfettario:
						attributeNode.Value = KEY_TIPOONORARIO_FORFETTARIO;
						break;
					}
				paramsNode.Attributes.Append(attributeNode); }

			// Without MovQuery no operator, service or movement date attribute is written.
			if(this.Params.MovQuery!=null)
				{
				if(this.Params.MovQuery.Operatori!=null && this.Params.MovQuery.Operatori.Count>0) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_OPERATORE); attributeNode.Value = ListOut(this.Params.MovQuery.Operatori.ToArray()); paramsNode.Attributes.Append(attributeNode); }

				//ritorna la lista delle prestazioni THE FIRST DEL MANAGER
				ServiceCodeKeyGroup serviceCodeKeyGroup = this.Params.MovQueryDM.GetListaPrestazioni();
				// Each entry is written through its ToString; BuildFromXml puts that text back as
				// the second constructor argument of a new ServiceCodeKey, with the other
				// arguments null, all inside one group.
				if(serviceCodeKeyGroup.Count>0) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_PRESTAZIONE); attributeNode.Value = ListOut(serviceCodeKeyGroup); paramsNode.Attributes.Append(attributeNode); }

				// DateOut drops the time of day, so a value read back is at midnight of the same
				// day.
				if(this.Params.MovQuery.MovimentoDa!=null) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_MOVIMENTODA); attributeNode.Value = DateOut(this.Params.MovQuery.MovimentoDa.Value); paramsNode.Attributes.Append(attributeNode); }
				if(this.Params.MovQuery.MovimentoA!=null) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_MOVIMENTOA); attributeNode.Value = DateOut(this.Params.MovQuery.MovimentoA.Value); paramsNode.Attributes.Append(attributeNode); }
				}

			if(Raggruppamento!=null)
				{
				if(this.Raggruppamento.TipoPratica!=RaggruppamentoBozzePraticaEnum.nessuno) 
					{attributeNode = xmlDoc.CreateAttribute(XMLKEY_RAGGRUPPAMENTO); 
					switch (this.Raggruppamento.TipoPratica)
						{
						case RaggruppamentoBozzePraticaEnum.attivita1:
							attributeNode.Value = KEY_RAGGRUPPAMENTO_ATTIVITA;
							break;
						case RaggruppamentoBozzePraticaEnum.attivitaLavoroPrestazione:
							attributeNode.Value = KEY_RAGGRUPPAMENTO_ATTIVITALAVOROPRESTAZIONE;
							break;
						case RaggruppamentoBozzePraticaEnum.attivitaPrestazione:
							attributeNode.Value = KEY_RAGGRUPPAMENTO_ATTIVITAPRESTAZIONE;
							break;
						case RaggruppamentoBozzePraticaEnum.prestazione:
							attributeNode.Value = KEY_RAGGRUPPAMENTO_PRESTAZIONE;
							break;
						}
					paramsNode.Attributes.Append(attributeNode); }

				// Unlike the other values, the date grouping rule is written even at its default
				// input, whenever Raggruppamento is present.
				attributeNode = xmlDoc.CreateAttribute(XMLKEY_DATARAGGRUPPAMENTO); 
				switch (this.Raggruppamento.RaggruppamentoData)
					{
					case RaggruppamentoBozzeTipoDataEnum.bozza:
						attributeNode.Value = KEY_RAGGRUPPAMENTODATA_BOZZA;
						break;
					case RaggruppamentoBozzeTipoDataEnum.primomov:
						attributeNode.Value = KEY_RAGGRUPPAMENTODATA_PRIMO;
						break;
					case RaggruppamentoBozzeTipoDataEnum.ultimomov:
						attributeNode.Value = KEY_RAGGRUPPAMENTODATA_ULTIMO;
						break;
					case RaggruppamentoBozzeTipoDataEnum.input:
						attributeNode.Value = KEY_RAGGRUPPAMENTODATA_INPUT;
						break;
					}
				paramsNode.Attributes.Append(attributeNode); 

				if(this.Params.MovQuery.MovimentoA!=null) { attributeNode = xmlDoc.CreateAttribute(XMLKEY_RAGGRUPPAMENTODATA); attributeNode.Value = DateOut(this.Params.MovQuery.MovimentoA.Value); paramsNode.Attributes.Append(attributeNode); }
				}

			//DA UTLTIMO PER EVITARE OVERFLOW DI CAMPO CONFIG
			if(this.Params.Clienti.Count>0)
				{
				// Appended before its value is set, so the length check below already counts the
				// empty CL attribute along with everything else in the element.
				attributeNode = xmlDoc.CreateAttribute(XMLKEY_CLIENTE); paramsNode.Attributes.Append(attributeNode);
				string config = ListOut(this.Params.Clienti);
				// Example: with maxlen 100, an element of 60 characters and a list of 50, the sum
				// 110 is not below 100, so the CL attribute stays with an empty value.
				if (paramsNode.OuterXml.Length + config.Length < maxlen) attributeNode.Value = config;
				}

			//output
			return paramsNode.OuterXml;
			}//GetXml

		//lettura xml
		public static BozzaSelection4Gen BuildFromXml(string pXmlText)
			{
			//parsing
			XmlDocument xmlDoc = new XmlDocument();
			// LoadXml throws XmlException on malformed text.
			xmlDoc.LoadXml(pXmlText);
			// Expects the params element to be the first node, as GetXml produces it with no
			// declaration in front.
			XmlNode paramsNode = xmlDoc.FirstChild; // paramsNode

			// Starts from new objects, so each attribute missing from the text leaves that
			// object's default.
			BozzaSelection4Gen returnValue = new BozzaSelection4Gen();
			returnValue.Params=new BozzaSelection();
			returnValue.Raggruppamento=new BozzaRaggruppamento();

			//parametri
			foreach (XmlAttribute attributeNode in paramsNode.Attributes)
				{
				// Attribute names not listed below are ignored.
				switch (attributeNode.Name)
					{
					case XMLKEY_ALIAS:
						// Alias is filled in place on the instance that BozzaSelection already
						// holds, with ## as the separator.
						returnValue.Params.Alias.Deserialize(attributeNode.Value, "##")
						;break;
					case XMLKEY_CLIENTE:
						returnValue.Params.Clienti=ListIn(attributeNode.Value, typeof(string));
						break;
					case XMLKEY_SOGGFATT:
						returnValue.Params.Soggettofatturante=attributeNode.Value;
						break;
					case XMLKEY_TCR:
						returnValue.Params.TitolareCostiRicavi=attributeNode.Value;
						break;
					case XMLKEY_TIPOPRATICA:
						switch (attributeNode.Value)
							{
							case KEY_TIPOPRATICA_ADEMP: returnValue.Params.TipoPratica = StrutturaQry.TipoPraticaEnum.adempimento; break;
							case KEY_TIPOPRATICA_PROF: returnValue.Params.TipoPratica = StrutturaQry.TipoPraticaEnum.professionali; break;
							default:returnValue.Params.TipoPratica = StrutturaQry.TipoPraticaEnum.tutte;break;
							}
						break;
					case XMLKEY_MODELLO:
						// int.Parse throws FormatException for a non-numeric item, including the
						// single empty item produced by an empty attribute value.
						ArrayList modelli=ListIn(attributeNode.Value, typeof(int));
						if(modelli.Count>0)
							{
							foreach (int id in modelli) returnValue.Params.MovQuery.Modelli.Add(id);
							}
						break;
					case XMLKEY_PRATICANRDA:
						returnValue.Params.NrPraticaDa=AnnoNrIn(attributeNode.Value);
						break;
					case XMLKEY_PRATICANRA:
						returnValue.Params.NrPraticaA=AnnoNrIn(attributeNode.Value);
						break;
					case XMLKEY_TIPOONORARIO:
						switch (attributeNode.Value)
							{
							case KEY_TIPOONORARIO_CONSUNTIVO: returnValue.Params.TipoOnorario = StrutturaQry.TipoOnorarioEnum.consuntivo; break;
							case KEY_TIPOONORARIO_FORFETTARIO: returnValue.Params.TipoOnorario = StrutturaQry.TipoOnorarioEnum.forfettario; break;
							default:returnValue.Params.TipoOnorario = StrutturaQry.TipoOnorarioEnum.tutti;break;
							}
						break;
					case XMLKEY_OPERATORE:
						returnValue.Params.MovQuery.Operatori=ListIn(attributeNode.Value, typeof(string));
						break;
					case XMLKEY_PRESTAZIONE:
						ArrayList	servizi=ListIn(attributeNode.Value, typeof(string));
						if(servizi.Count>0)
							{
							// All codes go into one new group appended to GruppiPrestazione, with
							// only the code field of each ServiceCodeKey set.
							ServiceCodeKeyGroup serviceCodeKeyGroup=new ServiceCodeKeyGroup();
							foreach (string servCode in servizi)
								serviceCodeKeyGroup.Add(new ServiceCodeKey(null, servCode, null, null));
							returnValue.Params.MovQueryDM.GruppiPrestazione.Add(serviceCodeKeyGroup);
							}
						break;
					case XMLKEY_MOVIMENTODA:
						returnValue.Params.MovQuery.MovimentoDa=DateIn(attributeNode.Value);
						break;
					case XMLKEY_MOVIMENTOA:
						returnValue.Params.MovQuery.MovimentoA=DateIn(attributeNode.Value);
						break;
					case XMLKEY_RAGGRUPPAMENTO:
						// An unrecognised code leaves TipoPratica at nessuno.
						switch (attributeNode.Value)
							{
							case KEY_RAGGRUPPAMENTO_ATTIVITA: returnValue.Raggruppamento.TipoPratica = RaggruppamentoBozzePraticaEnum.attivita1; break;
							case KEY_RAGGRUPPAMENTO_ATTIVITALAVOROPRESTAZIONE: returnValue.Raggruppamento.TipoPratica = RaggruppamentoBozzePraticaEnum.attivitaLavoroPrestazione; break;
							case KEY_RAGGRUPPAMENTO_ATTIVITAPRESTAZIONE: returnValue.Raggruppamento.TipoPratica = RaggruppamentoBozzePraticaEnum.attivitaPrestazione; break;
							case KEY_RAGGRUPPAMENTO_PRESTAZIONE: returnValue.Raggruppamento.TipoPratica = RaggruppamentoBozzePraticaEnum.prestazione; break;
							}
						break;
					case XMLKEY_DATARAGGRUPPAMENTO:
						switch (attributeNode.Value)
							{
							case KEY_RAGGRUPPAMENTODATA_BOZZA: returnValue.Raggruppamento.RaggruppamentoData = RaggruppamentoBozzeTipoDataEnum.bozza; break;
							case KEY_RAGGRUPPAMENTODATA_PRIMO: returnValue.Raggruppamento.RaggruppamentoData = RaggruppamentoBozzeTipoDataEnum.primomov; break;
							case KEY_RAGGRUPPAMENTODATA_ULTIMO:returnValue.Raggruppamento.RaggruppamentoData = RaggruppamentoBozzeTipoDataEnum.ultimomov; break;
							case KEY_RAGGRUPPAMENTODATA_INPUT: returnValue.Raggruppamento.RaggruppamentoData = RaggruppamentoBozzeTipoDataEnum.input; break;
							}
						break;
					}
				}
			return returnValue;
			}

		//lettura xml lista
		private static ArrayList ListIn(string pString, Type pType)
			{
			ArrayList returnValue = new ArrayList();
			// Splitting on commas yields at least one item, so an empty string gives one empty
			// item; a type other than int or string yields an empty list.
			string[] arrayValues=pString.Split(',');
			foreach (string curVal in arrayValues) 
				if (pType==typeof(int)) returnValue.Add(int.Parse(curVal));
				else if (pType==typeof(string)) returnValue.Add(curVal);
			return (returnValue);
			}
		//scrittura xml lista
		private string ListOut(ICollection pList)
			{
			// Joins the ToString values of the items with commas and no spaces; an empty list
			// gives an empty string, and a null item throws NullReferenceException.
			StringBuilder sbValue=new StringBuilder();
			foreach (object valore in pList)
				{
				if (sbValue.Length>0) sbValue.Append(",");
				sbValue.Append(valore.ToString());
				}
			return sbValue.ToString();
			}

		//lettura xml date
		private static DateTime DateIn(string pValue)
			{
			// The text is a tick count as written by DateOut; long.Parse throws on anything else.
			return(new DateTime(long.Parse(pValue)));
			}
		//scrittura xml date
		private string DateOut(DateTime pDate)
			{
			// Rebuilds the date at midnight and writes its ticks, so the time of day is dropped
			// and the value has unspecified Kind.
			return(new DateTime(pDate.Year, pDate.Month, pDate.Day, 0, 0, 0, 0).Ticks.ToString());
			}

		//lettura xml anno,nrpratica
		private static AnnoNr AnnoNrIn(string pString)
			{
			// Expects exactly two comma-separated integers, year first; null or empty text and any
			// other item count give null, while non-numeric parts throw FormatException.
			if(!string.IsNullOrEmpty(pString)) 
				{
				string[] arrayValues=pString.Split(',');
				if(arrayValues.Length==2) return(new AnnoNr(int.Parse(arrayValues[0]), int.Parse(arrayValues[1])));
				else return(null);
				}
			else return(null);
			}

		//scrittura xml anno,nrpratica
		private string AnnoNrOut(AnnoNr pAnnoNr)
			{
			// Example: Anno 5 and Nr 12 give the text 5,12, which AnnoNrIn reads back; a null
			// value gives an empty string.
			if(pAnnoNr!=null)
				{
				int myint=pAnnoNr.Anno;
				return(myint.ToString()+ ","+ pAnnoNr.Nr.ToString());
				}
			else return(string.Empty);
			}
		#endregion
		}


	/// <summary>
	/// Bozza di lavoro
	/// </summary>
	[Serializable()]
	public class GenBozza
		{
		/// <summary>
		/// Plain data holder: the type and fee filters start at tutte and tutti, the date range
		/// goes through NullableDatetime wrappers, and Pratiche stays null until assigned.
		/// </summary>
		private	string																						_idstudio;
		private string																						_cliente;
		private string																						_soggettofatturante;
		private string																						_titolarecostiricavi;
		private StrutturaQry.TipoPraticaEnum							_tipoPratica = StrutturaQry.TipoPraticaEnum.tutte;
		private StrutturaQry.TipoOnorarioEnum							_tipoOnorario = StrutturaQry.TipoOnorarioEnum.tutti;
		private NullableDatetime  												_dataDa = new NullableDatetime();
		private NullableDatetime 													_dataA = new NullableDatetime();
		private System.Collections.ArrayList							_pratiche;

		public string IdStudio
			{
			get { return (_idstudio); }
			set { _idstudio=value; }
			}
		public string Cliente
			{
			get { return (_cliente); }
			set { _cliente=value; }
			}
		public string Soggettofatturante
			{
			get { return (_soggettofatturante); }
			set { _soggettofatturante=value; }
			}
		public string TitolareCostiRicavi
			{
			get { return (_titolarecostiricavi); }
			set { _titolarecostiricavi=value; }
			}

		public StrutturaQry.TipoPraticaEnum TipoPratica
			{
			get { return (_tipoPratica); }
			set { _tipoPratica=value; }
			}
		public StrutturaQry.TipoOnorarioEnum TipoOnorario
			{
			get { return (_tipoOnorario); }
			set { _tipoOnorario=value; }
			}
		public DateTime? DataDa
			{
			get { return (_dataDa.Get()); }
			set { _dataDa.Set(value); }
			}
		public DateTime? DataA
			{
			get { return (_dataA.Get()); }
			set { _dataA.Set(value); }
			}
		public System.Collections.ArrayList Pratiche
			{
			get { return (_pratiche); }
			set { _pratiche=value; }
			}
		}

	}
