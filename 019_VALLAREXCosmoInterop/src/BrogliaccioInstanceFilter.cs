/*
 * Bundles the filter for a brogliaccio request: a studio id, a list of operators and an optional
 * date range. The two dates sit in NullableDatetime wrappers, so the public DateTime? properties
 * read and write through the wrappers' Get and Set calls rather than holding the values directly.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class BrogliaccioInstanceFilter
    {
        protected string _idstudio;
        /// <summary>
        /// Starts as an empty list, so callers can Add operators straight away; the Operatori
        /// setter can still replace it with another list, or with null.
        /// </summary>
        protected ArrayList _operatori = new ArrayList();
        protected NullableDatetime _dataDa = new NullableDatetime();
        protected NullableDatetime _dataA = new NullableDatetime();

        public BrogliaccioInstanceFilter()
        {

        }

        /// <summary>
        /// Studio. Stringa vuota restituisce solo gli associati allo studio
        /// di default.
        /// </summary>
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio =value; }
        }

        /// <summary>
        ///  Operatori da cui ricavare il brogliaccio
        /// </summary>
        public ArrayList Operatori
        {
            get { return _operatori; }
            set { _operatori = value; }
        }

        public DateTime? DataDa
        {
            get { return _dataDa.Get(); }
            set { _dataDa.Set(value); }
        }

        public DateTime? DataA
        {
            get { return _dataA.Get(); }
            set { _dataA.Set(value); }
        }
    }
}
