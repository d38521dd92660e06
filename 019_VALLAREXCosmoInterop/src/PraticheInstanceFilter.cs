/*
 * Describes a filter over practice instances: an optional practice id and date range, lists of
 * practice and operator ids, and the studio and studio operator ids. The optional values sit in
 * NullableInt and NullableDatetime holders exposed as int? and DateTime?.
 */
using System;
using System.Collections;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PraticheInstanceFilter
    {
        private NullableInt idPratica = new NullableInt();
        private NullableDatetime fromDate = new NullableDatetime();
        private NullableDatetime toDate = new NullableDatetime();

        /// <summary>
        /// PList and OperatorsId stay null until assigned, while the holders above are created with
        /// the object. Readers must check these two for null before enumerating.
        /// </summary>
        private ArrayList plist;
        private ArrayList operatorsId;
        private string studioId;
        private string studioOperatorId;

        public PraticheInstanceFilter()
        {
        }

        public ArrayList PList
        {
            get { return plist; }
            set { plist = value; }
        }
        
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

        public string StudioOperatorId
        {
            get { return studioOperatorId; }
            set { studioOperatorId = value; }
        }
        
        public int? IdPratica
        {
            get { return idPratica.Get(); }
            set { idPratica.Set(value); }
        }

        public DateTime? FromDate
        {
            get { return fromDate.Get(); }
            set { fromDate.Set(value); }
        }

        public DateTime? ToDate
        {
            get { return toDate.Get(); }
            set { toDate.Set(value); }
        }
    }
}
