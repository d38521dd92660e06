/*
 * Holds the state of one draft row: draft id, referenced movement ids, row type, external id, row
 * id, amounts, quantity, parcella number and date, draft year-number and database state. The
 * constructors build it from a movement, expense or rata result through CommonInit. XmlComplete
 * writes every field as an attribute of an element the caller has created, and _FillFromXml reads
 * the same attributes back, so both must keep the same names and formats.
 */
using System;
using System.Collections;
using System.Xml;
using static VALLAREX.Cosmo.Interop.StudioClassesUtils;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class RigoBozzaStato : IRigoBozzaStato
	{
		public const string XML_ATT_bozzaid = "bozzaid";
		public const string XML_ATT_idmovRiferimento = "idmovRiferimento";
		public const string XML_ATT_tiporigo = "tiporigo";
		public const string XML_ATT_externalId = "externalId";
		public const string XML_ATT_idRigoBozza = "idRigoBozza";
		public const string XML_ATT_totale = "totale";
		public const string XML_ATT_parcellaData = "parcellaData";
		public const string XML_ATT_parcellaNr = "parcellaNr";
		public const string XML_ATT_parcellaQuantita = "parcellaQuantita";
		public const string XML_ATT_importoUnitario = "importoUnitario";
		public const string XML_ATT_bozzaAnnoNr = "bozzaAnnoNr";
		public const string XML_ATT_statodb = "statodb";

		/// <summary>
		/// The double-underscore fields back the single-underscore properties, which
		/// CheckExternIdReference also reads through IRigoBozzaStato.
		/// </summary>
		private NullableInt __bozzaid = new NullableInt();
		private ArrayList __idmovRiferimento = new ArrayList();
		DraftRowTypeEnum __tiporigo;

		private string _externalId;
		private int _idRigoBozza;
		/// <summary>
		/// Backs ImportoTotale and the 'totale' attribute. _quantity backs ParcellaQuantita, and
		/// _ricavoUnitario backs ImportoUnitario.
		/// </summary>
		private NullableDecimal _importo = new NullableDecimal();
		private NullableDatetime _parcellaData = new NullableDatetime();
		private string _parcellaNr;
		private NullableDecimal _quantity = new NullableDecimal();
		private NullableDecimal _ricavoUnitario = new NullableDecimal();
		private AnnoNr __bozzaAnnoNr = new AnnoNr();
		private string __statodb;

		public RigoBozzaStato()
		{ }

		/// <summary>
		/// Both typed constructors cast their argument to ResultItemMovBase and pass its TipoRigo
		/// and MovimentoRifId to the single-id constructor.
		/// </summary>
		public RigoBozzaStato(ResultItemMS pMovSpesa)
			: this((ResultItemMovBase)pMovSpesa, pMovSpesa.TipoRigo, pMovSpesa.MovimentoRifId) {}

		public RigoBozzaStato(ResultItemRata pRata)
			: this((ResultItemMovBase)pRata, pRata.TipoRigo, pRata.MovimentoRifId){}

		// generico
		public RigoBozzaStato(ResultItemMovBase pMovBase, DraftRowTypeEnum pTipoRigo, int? pMovimentoRifId)
		{
			// A null reference id gives an empty list rather than a list holding null. For
			// example, a MovimentoRifId of null yields no idmovRiferimento entries.
			ArrayList ml = new ArrayList();
			if (pMovimentoRifId != null)
				ml.Add(pMovimentoRifId);
			CommonInit(pMovBase, pTipoRigo, ml);
		}

		// generico
		public RigoBozzaStato(ResultItemMovBase pMovBase, DraftRowTypeEnum pTipoRigo, ArrayList pMovimentoRifId)
		{
			CommonInit(pMovBase, pTipoRigo, pMovimentoRifId);
		}

		private void CommonInit(ResultItemMovBase pMovBase, DraftRowTypeEnum pTipoRigo, ArrayList pMovimentoRifId)
		{
			__bozzaid.Set(pMovBase.BozzaId);
			_externalId = pMovBase.ExternalId;
			_idRigoBozza = pMovBase.Id.Value;
			_importo.Set(pMovBase.Importo);
			_parcellaData.Set(pMovBase.ParcellaData);
			_parcellaNr = pMovBase.ParcellaNr;
			_quantity.Set(pMovBase.Quantita);
			_tiporigo = pTipoRigo;
			// Reference ids are appended to the existing list, which starts empty for a new
			// object.
			if (pMovimentoRifId != null)
				_idmovRiferimento.AddRange(pMovimentoRifId);
		}

		public int? _bozzaid
		{
			get { return __bozzaid.Get(); }
			set { __bozzaid.Set(value); }
		}

		/// <summary>
		/// Exposes the live list with no setter, so callers add or clear ids directly on it.
		/// </summary>
		public ArrayList _idmovRiferimento
		{
			get { return __idmovRiferimento; }
		}

		public DraftRowTypeEnum _tiporigo
		{
			get { return __tiporigo; }
			set { __tiporigo = value; }
		}

		public string ExternalId
		{
			get
			{
				return _externalId;
			}
			set
			{
				_externalId = value;
			}
		}

		public int IdRigoBozza
		{
			get
			{
				return _idRigoBozza;
			}
			set
			{
				_idRigoBozza = value;
			}
		}

		public decimal? ImportoTotale
		{
			get { return _importo.Get(); }
			set { _importo.Set(value); }
		}

		public DateTime? ParcellaData
		{
			get { return _parcellaData.Get(); }
			set { _parcellaData.Set(value); }
		}

		public string ParcellaNr
		{
			get { return _parcellaNr; }
			set { _parcellaNr = value; }
		}

		public decimal? ParcellaQuantita
		{
			get { return _quantity.Get(); }
			set { _quantity.Set(value); }
		}

		public decimal? ImportoUnitario
		{
			get { return _ricavoUnitario.Get(); }
			set { _ricavoUnitario.Set(value); }
		}

		public AnnoNr _bozzaAnnoNr
		{
			get { return __bozzaAnnoNr; }
			set { __bozzaAnnoNr = value; }
		}
	
		public string _statodb
		{
			get { return __statodb; }
			set { __statodb = value; }
		}
	
	
		/// <summary>
		/// Adds attributes only. The caller creates and names the element, as
		/// CheckExternIdReference.ToXml does.
		/// </summary>
		public void XmlComplete(XmlDocument d, XmlNode n)
		{
			XMLHelper.AttributeAppend(d, n, XML_ATT_bozzaid, XMLHelper.AttributeNIntWrite(__bozzaid.Get()));
			XMLHelper.AttributeAppend(d, n, XML_ATT_idmovRiferimento, XMLHelper.AttributeALintWrite(__idmovRiferimento));
			XMLHelper.AttributeAppend(d, n, XML_ATT_tiporigo, XMLHelper.AttributeEnumWrite(_tiporigo));
			XMLHelper.AttributeAppend(d, n, XML_ATT_externalId, _externalId);
			XMLHelper.AttributeAppend(d, n, XML_ATT_idRigoBozza, XMLHelper.AttributeIntWrite(_idRigoBozza));
			XMLHelper.AttributeAppend(d, n, XML_ATT_totale, XMLHelper.AttributeNDecWrite(_importo.Get()));
			// The parcella date is written in the YYYYMMDD form and read back with the matching
			// helper, unlike the ticks form used for GenBozzeDefResultCheckRigo.Date.
			XMLHelper.AttributeAppend(d, n, XML_ATT_parcellaData, XMLHelper.AttributeDateWriteAsYYYYMMDD(_parcellaData.Get()));
			XMLHelper.AttributeAppend(d, n, XML_ATT_parcellaNr, _parcellaNr);
			XMLHelper.AttributeAppend(d, n, XML_ATT_parcellaQuantita, XMLHelper.AttributeNDecWrite(_quantity.Get()));
			XMLHelper.AttributeAppend(d, n, XML_ATT_importoUnitario, XMLHelper.AttributeNDecWrite(_ricavoUnitario.Get()));
			XMLHelper.AttributeAppend(d, n, XML_ATT_bozzaAnnoNr, AnnoNr.ToString(__bozzaAnnoNr));
			XMLHelper.AttributeAppend(d, n, XML_ATT_statodb, __statodb);
		}
		/// <summary>
		/// Reads every attribute without checking the node name, leaving that check to callers.
		/// Missing values fall back to the defaults passed in, such as -1 for idRigoBozza and
		/// undefined for tiporigo.
		/// </summary>
		protected void _FillFromXml(XmlNode n)
		{
			__bozzaid.Set(XMLHelper.AttributeNIntRead(XMLHelper.AttributeValueGet(n, XML_ATT_bozzaid)));
			// Replaces the reference id list with a new one, so a list taken earlier from
			// _idmovRiferimento stops reflecting this object.
			__idmovRiferimento = XMLHelper.AttributeALintRead(XMLHelper.AttributeValueGet(n, XML_ATT_idmovRiferimento));
			_tiporigo = (DraftRowTypeEnum)XMLHelper.AttributeEnumRead((XMLHelper.AttributeValueGet(n, XML_ATT_tiporigo)), typeof(DraftRowTypeEnum), DraftRowTypeEnum.undefined);
			_externalId = XMLHelper.AttributeValueGet(n, XML_ATT_externalId);
			_idRigoBozza = XMLHelper.AttributeIntRead(XMLHelper.AttributeValueGet(n, XML_ATT_idRigoBozza), -1);
			_importo.Set(XMLHelper.AttributeNDecRead(XMLHelper.AttributeValueGet(n, XML_ATT_totale)));
			_parcellaData.Set(XMLHelper.AttributeDateReadAsYYYYMMDD(XMLHelper.AttributeValueGet(n, XML_ATT_parcellaData)));
			_parcellaNr = XMLHelper.AttributeValueGet(n, XML_ATT_parcellaNr);
			_quantity.Set(XMLHelper.AttributeNDecRead(XMLHelper.AttributeValueGet(n, XML_ATT_parcellaQuantita)));
			_ricavoUnitario.Set(XMLHelper.AttributeNDecRead(XMLHelper.AttributeValueGet(n, XML_ATT_importoUnitario)));
			__bozzaAnnoNr = AnnoNr.CreateFromString(XMLHelper.AttributeValueGet(n, XML_ATT_bozzaAnnoNr));
			__statodb = XMLHelper.AttributeValueGet(n, XML_ATT_statodb);
		}

	}
}
