using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class MovimentiInstanceFilter
    {
        /// <summary>
        /// Null by default, unlike BrogliaccioInstanceFilter where the list starts empty; check for
        /// null before use.
        /// </summary>
        private ArrayList operatorsId = null;
        private string studioId = null;
        /// <summary>
        /// Both date bounds are optional and start empty; either may be set alone.
        /// </summary>
        private NullableDatetime fromDate = new NullableDatetime();
        private NullableDatetime toDate = new NullableDatetime();

        public MovimentiInstanceFilter()
        {

        }

        /// <summary>
        /// Se valorizzato restituisce solo i movimenti riferiti al nome operatore indicato
        /// </summary>
        public ArrayList OperatorsId
        {
            get { return operatorsId; }
            set { operatorsId = value; }
        }

        public string StudioId
        {
            get { return studioId; }
            set { studioId = value; }
        }

        /// <summary>
        /// Serve per filtrare per data creazione
        /// </summary>
        public DateTime? FromDate
        {
            get { return fromDate.Get(); }
            set { fromDate.Set(value); }
        }

        /// <summary>
        /// Serve per filtrare per data creazione
        /// </summary>
        public DateTime? ToDate
        {
            get { return toDate.Get(); }
            set { toDate.Set(value); }
        }
    }
}
