/*
 * Describes one block of data sheet data to write to a database table: studio, date, section,
 * target table, date range and customer. It holds the rows as a DataTable, the action to take and
 * the fields that make a record unique. The constructor sets only the studio, date, action,
 * section and table name. Everything else is assigned afterwards through the properties.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Data;
    using System.Collections.Generic;

    [Serializable]
    public class CustomerDataSheetSet
    {
        // Fields
        private string _customerColumnName;
        /// <summary>
        /// Left null by the constructor and set only through CustomerSubjectTypeAndCode.
        /// </summary>
        private string _customerSubjectTypeAndCode;
        /// <summary>
        /// Null until Table is assigned; the constructor does not create it.
        /// </summary>
        private DataTable _dataTable;
        private string _dbtablename;
        private DateTime _date;
        /// <summary>
        /// Neither range bound is set by the constructor, so both stay at DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private string _studioid;
        private string _sezione;
        /// <summary>
        /// Passed in the constructor and may be changed later through UpdateAction.
        /// </summary>
        private ActionEnum _updateAction;
		//contiene un elenco di campi che se definiti una sezione garantiscono l'univocità in tabella di un record per quella sezione, cliente, studio e data competenza. 
		//Nei casi in cui un campo regime è la chiave univoca sarebbe 'REGIME'
		private List<string> _ucKeyList = new List<string>();
		/// <summary>
		/// none, insertUpdate and updateImportHeader are the only actions a set can carry.
		/// </summary>
		public enum ActionEnum {none, insertUpdate,updateImportHeader }

        // Methods
        public CustomerDataSheetSet(string studioid, DateTime date, ActionEnum updateAction, string sectionName, string dbtablename)
        {
            this._studioid = studioid;
            this._date = date;
            this._updateAction = updateAction;
            this._sezione = sectionName;
            this._dbtablename = dbtablename;
        }

        // Properties
        public string CustomerColumnName
        {
            get
            {
                return this._customerColumnName;
            }
            set
            {
                this._customerColumnName = value;
            }
        }

        public string CustomerSubjectTypeAndCode
        {
            get
            {
                return this._customerSubjectTypeAndCode;
            }
            set
            {
                this._customerSubjectTypeAndCode = value;
            }
        }

        public string DbTablename
        {
            get
            {
                return this._dbtablename;
            }
            set
            {
                this._dbtablename = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
            }
        }

        public DateTime DateFrom
        {
            get
            {
                return this._dateFrom;
            }
            set
            {
                this._dateFrom = value;
            }
        }

        public DateTime DateTo
        {
            get
            {
                return this._dateTo;
            }
            set
            {
                this._dateTo = value;
            }
        }

        /// <summary>
        /// Reads and writes the studioid value given to the constructor.
        /// </summary>
        public string IdStudio
        {
            get
            {
                return this._studioid;
            }
            set
            {
                this._studioid = value;
            }
        }

        /// <summary>
        /// Holds the sectionName passed to the constructor.
        /// </summary>
        public string Sezione
        {
            get
            {
                return this._sezione;
            }
            set
            {
                this._sezione = value;
            }
        }

        /// <summary>
        /// Holds the DataTable as given, with no copy, and null is accepted.
        /// </summary>
        public DataTable Table
        {
            get
            {
                return this._dataTable;
            }
            set
            {
                this._dataTable = value;
            }
        }

        public ActionEnum UpdateAction
        {
            get
            {
                return this._updateAction;
            }
            set
            {
                this._updateAction = value;
            }
        }

		/// <summary>
		/// Has no setter; callers fill the list that the object created, and it stays empty until
		/// they do. Field names are kept in the order they are added, and duplicates are allowed.
		/// </summary>
		public List<string> UcKeyFields
		{
		    get
		    {
			return _ucKeyList;
		    }
		}
    }

}
