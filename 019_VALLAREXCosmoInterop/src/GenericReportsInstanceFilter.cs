/*
 * Carries the filter values for listing generic report instances: a list of operator ids, a studio
 * id, a customer id and an optional date range. The id properties use plain fields, while each
 * date goes through a NullableDatetime holder.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Dati di filtro delle istanze di report generici
    /// </summary>
    [Serializable]
    public class GenericReportsInstanceFilter
    {
        private ArrayList operatorsId;

        public ArrayList OperatorsId
        {
            get { return operatorsId; }
            set { operatorsId = value; }
        }

        private string studioId;

        public string StudioId
        {
            get { return studioId; }
            set { studioId = value; }
        }

        private string IdCliente; 

        public string idCliente
        {
            get { return IdCliente; }
            set { IdCliente = value; }
        }

        /// <summary>
        /// The holder is created along with the object, so the FromDate getter and setter always
        /// have an instance to call Get and Set on.
        /// </summary>
        private NullableDatetime fromDate = new NullableDatetime();
        public DateTime? FromDate
        {
            get { return fromDate.Get(); }
            set { fromDate.Set(value); }
        }

        private NullableDatetime toDate = new NullableDatetime();
        public DateTime? ToDate
        {
            get { return toDate.Get(); }
            set { toDate.Set(value); }
        }      
    }
}
