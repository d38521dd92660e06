using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManagers
{
	/// <summary>
	/// Summary description for WKCustomer.
	/// </summary>
	[System.Serializable]
	public class WKCustomer
	{
		#region ======= Public members =======
		/// <summary>
		/// qui possono essere inserite informazioni extra relative ad un filtro piu' o meno
		/// complesso ma piu' o meno di uso comune che non puo' essere specificato qui in maniera precisa
		/// </summary>
		public Hashtable ExtendedInfo { get { return m_ExtendedInfo; } }

		/// <summary>
		/// Plain pass-through properties; nothing is validated or trimmed on set, and unset strings
		/// stay null.
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string IdStudio
		{
			get { return _idStudio; }
			set { _idStudio = value; }
		}

        public WKCustomerType CustomerType
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public string CompanyName
        {
            get { return _ragSoc; }
            set { _ragSoc = value; }
        }

        public string Surname
        {
            get { return _cognome; }
            set { _cognome = value; }
        }

        public string Name
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string FiscalCode
        {
            get { return _codfis; }
            set { _codfis = value; }
        }

        public string VatNumber
        {
            get { return _piva; }
            set { _piva = value; }
        }

        /// <summary>
        /// The culture of this customer, typically the Customer Country
        /// </summary>
        public string CustomerCulture
        {
            get { return m_CustomerCulture; }
            set { m_CustomerCulture = value; }
        }

        /// <summary>
        /// Read-only display text, recomputed on each read from the current field values.
        /// </summary>
        public string Description
        {
            get
            {
                // Legal persons show the company name as stored: untrimmed, and null if it was
                // never set.
                if (_tipo == WKCustomerType.LegalPerson)
                {
                    return _ragSoc;
                }
                else
                {
                    // Any other type shows trimmed surname, a space, then trimmed name, with null
                    // taken as empty. Example: " Rossi " and "Mario" give "Rossi Mario"; both null
                    // give " ".
                    return (_cognome==null?"":_cognome.Trim()) + " " + (_nome==null?"":_nome.Trim()) ;
                }
            }
        }
		#endregion
		
		#region ======= Private members =======
		private string _id;
		private string _idStudio;
		private string _ragSoc;
		private string _cognome;
		private string _nome;
		private string _codfis;
		private string _piva;
        private WKCustomerType _tipo;
        private string m_CustomerCulture = string.Empty;
        /// <summary>
        /// Created once per instance and exposed through a getter only, so the table cannot be
        /// swapped but its entries can be changed.
        /// </summary>
        private Hashtable m_ExtendedInfo = new Hashtable();
		#endregion
	}
}
