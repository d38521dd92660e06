/*
 * Holds the filter for a generic report: a studio id, a list of operators and an optional date
 * range. The class is serializable, so it can be passed around as one object.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class GenericReportsQry
    {
        private NullableDatetime _dataDa = new NullableDatetime();
        private NullableDatetime _dataA = new NullableDatetime();
        private string _idstudio;
        /// <summary>
        /// Starts as an empty list, so callers can add operators without assigning a list first.
        /// </summary>
        private ArrayList _Operatori = new ArrayList();

        public ArrayList Operatori
        {
            get { return _Operatori; }
            set { _Operatori = value; }
        }

        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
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
