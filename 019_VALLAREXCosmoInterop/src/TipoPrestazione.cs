/*
 * Groups Prestazione records under a type code with two descriptions, and flattens lists of such
 * groups into either a plain ListaPrestazioni or a set of ServiceCodeKey values. Each
 * TipoPrestazione owns a ListaPrestazioni, an untyped ArrayList whose ContainsByKey matches
 * entries by price list code and service code. DescrizioneCompleta joins the non-empty text parts
 * for display.
 */
using System;
using System.Collections;
using System.Text;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class TipoPrestazione
    {
        #region Fields
        private string _tipo;
        private string _descrizioneTipo;
        private string _descrizioneDettaglio;
        private ListaPrestazioni _prestazioni = new ListaPrestazioni();
        #endregion Fields

        #region Constructor
        public TipoPrestazione()
            : base()
        {
        }
        public TipoPrestazione(string tipo)
            : base()
        {
            this._tipo = tipo;
        }
        #endregion Constructor

        #region Public Methods
        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }
        public string DescrizioneTipo
        {
            get { return _descrizioneTipo; }
            set { _descrizioneTipo = value; }
        }
        public string DescrizioneDettaglio
        {
            get { return _descrizioneDettaglio; }
            set { _descrizioneDettaglio = value; }
        }
        public ListaPrestazioni Prestazioni
        {
            get { return _prestazioni; }
            set { _prestazioni = value; }
        }
        /// <summary>
        /// Appends only non-empty parts and adds " - " only after text already present. Tipo "A",
        /// DescrizioneTipo "" and DescrizioneDettaglio "C" give "A - C"; a null Tipo with
        /// DescrizioneTipo "B" gives "B", since appending null adds nothing.
        /// </summary>
        public string DescrizioneCompleta
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(_tipo);
                if (_descrizioneTipo != null && _descrizioneTipo != string.Empty)
                {
                    if (sb.Length != 0) { sb.Append(" - "); }
                    sb.Append(_descrizioneTipo);
                }
                if (_descrizioneDettaglio != null && _descrizioneDettaglio != string.Empty)
                {
                    if (sb.Length != 0) { sb.Append(" - "); }
                    sb.Append(_descrizioneDettaglio);
                }
                return sb.ToString();
            }
        }
        #endregion Public Methods

        #region Public Static Methods
        /// <summary>
        /// Flattens every group's Prestazioni into one list and, as a side effect, sets each item's
        /// Tipo to its group's code on the shared objects themselves; every element must be a
        /// TipoPrestazione or foreach throws InvalidCastException.
        /// </summary>
        public static ListaPrestazioni PrestazioniAsList(ArrayList listOfTipoPrestazioni)
        {
            ListaPrestazioni lst = new ListaPrestazioni();
            foreach (TipoPrestazione tipoPrestazione in listOfTipoPrestazioni)
            {
                foreach (Prestazione serv in tipoPrestazione.Prestazioni)
                {
                    serv.Tipo = tipoPrestazione.Tipo;
                    lst.Add(serv);
                }
            }
            return lst;
        }
        /// <summary>
        /// Builds one ServiceCodeKey per Prestazione across all groups from its price list code,
        /// code, start date and end date; unlike PrestazioniAsList, it leaves the Prestazione
        /// objects unchanged.
        /// </summary>
        public static ServiceCodeKeyGroup GetListaCodiciPrestazione(ICollection pTipoPrestazioneList)
        {
            ServiceCodeKeyGroup retList = new ServiceCodeKeyGroup();

            foreach (TipoPrestazione tipoPrestazioneItem in pTipoPrestazioneList)
            {
                foreach (Prestazione servCode in tipoPrestazioneItem.Prestazioni)
                {
                    retList.Add(new ServiceCodeKey(servCode.PriceListCode, servCode.CodicePrestazione, servCode.StartDate, servCode.EndDate));
                }
            }
            return retList;
        }
        #endregion Public Static Methods

        #region Public Inner Class
        [Serializable()]
        public class ListaPrestazioni : System.Collections.ArrayList
        {
            #region Public Methods
            /// <summary>Restituisce true se l'oggetto è presente (in base a PriceListCode + Codice), altrimenti false</summary>
            public bool ContainsByKey(Prestazione p)
            {
                // Linear scan that stops at the first match; an empty list returns false without
                // reading p, otherwise a null p throws NullReferenceException.
                bool bReturn = false;
                foreach (Prestazione pItem in this)
                {
                    if (p.CodicePrestazione == pItem.CodicePrestazione && p.PriceListCode == pItem.PriceListCode)
                    {
                        bReturn = true;
                        break;
                    }
                }
                return bReturn;
            }
            #endregion Public Methods
        }
        #endregion Public Inner Class
    }
}
