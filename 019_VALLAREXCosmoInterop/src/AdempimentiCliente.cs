/*
 * Holds one customer's obligation record as a serializable value: ids for the customer, the
 * invoicing party and the cost/revenue holder, a validity window and a status. The two dates are
 * stored as raw tick counts in long fields. The end date uses zero ticks to mean "no value", so
 * its nullable property turns null into 0 and 0 back into null.
 */
using System;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop 
{
    [Serializable()]
    public class AdempimentiCliente
    {
        private string _idcliente;
        /// <summary>
        /// Backs both SoggettoFatturante and IdSoggettoFatturante, so setting either property
        /// changes what the other returns.
        /// </summary>
        private string _idsoggettofatturante;
        /// <summary>
        /// Only the tick count is kept, so DateTimeKind is lost: the getter always rebuilds an
        /// Unspecified DateTime, and an unset field reads back as DateTime.MinValue (tick 0).
        /// </summary>
        private long _datainiziovalidita;
        private long _datafinevalidita;
        private string _idTitolareCostiRicavi;
        private string _cognomeTitolareCostiRicavi;
        private StatusEnum _status;

        public string IdCliente
        {
            get { return this._idcliente; }
            set { this._idcliente = value; }
        }
        public string SoggettoFatturante
        {
            get { return this._idsoggettofatturante; }
            set { this._idsoggettofatturante = value; }
        }
        public string IdSoggettoFatturante
        {
            get { return this._idsoggettofatturante; }
            set { this._idsoggettofatturante = value; }
        }

        public DateTime DataInizioValidita
        {
            get { return new DateTime(this._datainiziovalidita); }
            set { this._datainiziovalidita = value.Ticks; }
        }
        public DateTime? DataFineValidita
        {
            get
            {
                // Zero or negative ticks read back as null, so an end date set to
                // DateTime.MinValue (tick 0) cannot be told apart from no end date.
                if (this._datafinevalidita > 0)
                    return new DateTime(this._datafinevalidita);
                else
                    return null;
            }
            set
            {
                if (value.HasValue)
                    this._datafinevalidita = value.Value.Ticks;
                else
                    this._datafinevalidita = 0;
            }
        }
        public string IdTitolareCostiRicavi
        {
            get { return this._idTitolareCostiRicavi; }
            set { this._idTitolareCostiRicavi = value; }
        }
        public string TitolareCostiRicaviDesc
        {
            get { return this._cognomeTitolareCostiRicavi; }
            set { this._cognomeTitolareCostiRicavi = value; }

        }
        public StatusEnum Status
        {
            get { return this._status; }
            set { this._status = value; }
        }
    }
}
