/*
 * Extends a movement with descriptive values for display and grouping: descriptions of the
 * practice, activity, task, operator, customer and template, plus sequences, deadlines, progress
 * and group keys. The two deadlines are stored as ticks, with 0 meaning not set, and come back as
 * nullable DateTime. ClienteCodMnemo is derived from the inherited customer id, and Clone builds a
 * copy by reflection instead of by serialization.
 */
using System;
using System.Data;
using System.Collections;
using VALLAREX.DataAccess.Interop; 
namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class MovimentoEx : Movimento, IItemLavoro
	{
		#region Private Members

		private string _praticaDesc;
		private string _attivitaDesc;
		private	string _lavoroDesc;
		private	string _operatoreDesc;
		private string _clienteDesc;
		private string _tcrDesc;
		private NullableInt _attivitasequenza = new NullableInt();
		private NullableInt _lavorosequenza = new NullableInt();
		private	long _scadenzaOperativa;
		private	long _scadenzaFiscale;
		private	int _precentualeAvanzamento;
		private string _groupKeyPratica;
		private string _groupKeyAttivita;
		private string _groupKeyLavoro;
        private ArrayList _gruppoPrestazioni = new ArrayList();
        private ArrayList _servCodeTypeGroups = new ArrayList();

        private string _templateDesc;
        private string _templateName;
        private string _templateActivityDesc;
        private string _templateTaskDesc;
        private string _templateVerDesc;
        private NullableInt _templateVer = new NullableInt();
		#endregion

		#region Public Methods

		/// <summary>
		/// Checks Contains before reading so that a missing column returns false instead of
		/// reaching the indexer. A present column holding DBNull also counts as absent.
		/// </summary>
		bool checkDataRowViewColumn(DataRowView drv, string k) {
			return (drv.Row.Table.Columns.Contains (k) && drv[k] != System.DBNull.Value);
		}
		
       
		//proprietà che sono utilizzate nell'estrazione con relazioni (ma non è stato raffinato il meccanismo)

		public string LavoroDesc { get  { return this._lavoroDesc; } set { this._lavoroDesc = value; } }
		public string PraticaDesc { get  { return this._praticaDesc; } set { this._praticaDesc = value; } }

        public string TemplateDesc { get { return _templateDesc; } set { _templateDesc = value; } }
        public string TemplateName { get { return _templateName; } set { _templateName = value; } }
        public string TemplateActivityDesc { get { return _templateActivityDesc; } set { _templateActivityDesc = value; } }
        public string TemplateTaskDesc { get { return _templateTaskDesc; } set { _templateTaskDesc = value; } }

        //proprietà che sono utilizzate nell'estrazione con relazioni (ma non è stato raffinato il meccanismo)
		public string AttivitaDesc { get  { return this._attivitaDesc; } set { this._attivitaDesc = value; } }
        public int? AttivitaSequenza { get { return this._attivitasequenza.Get(); } set { this._attivitasequenza.Set(value); } }
        public int? LavoroSequenza { get { return this._lavorosequenza.Get(); } set { this._lavorosequenza.Set(value); } }
      	public string OperatoreDesc  { get  { return this._operatoreDesc; } set { this._operatoreDesc = value; } }
		public string ClienteDesc  { get  { return this._clienteDesc; } set { this._clienteDesc = value; } }
		public string TcrDesc  { get  { return this._tcrDesc; } set { this._tcrDesc = value; } }

        /// <summary>
        /// A null value is stored as 0 ticks and reads back as null. Any value at or below 0 ticks,
        /// including DateTime.MinValue, also reads back as null.
        /// </summary>
        public DateTime? ScadenzaOperativa { get { return (this._scadenzaOperativa > 0) ? new DateTime(_scadenzaOperativa) : (DateTime?)null; } set { this._scadenzaOperativa = (value == null) ? 0 : value.Value.Ticks; } }
        public DateTime? ScadenzaFiscale { get { return (this._scadenzaFiscale > 0) ? new DateTime(_scadenzaFiscale) : (DateTime?)null; } set { this._scadenzaFiscale = (value == null) ? 0 : value.Value.Ticks; } }

		public int PercentualeAvanzamento { get  { return this._precentualeAvanzamento; } set { this._precentualeAvanzamento = value; } }

		/// <summary>
		/// Only the getter is exposed, so callers add to the same list instead of replacing it.
		/// </summary>
		public ArrayList ServCodeTypeGroups { get { return _servCodeTypeGroups; } }
        public ArrayList GruppoPrestazioni { get { return _gruppoPrestazioni; } }

		#region Altri get

		/// <summary>Codice cliente corto (mnemonico) calcolato a partire dal clientid</summary>
		public	string	ClienteCodMnemo
		{
			get
			{
				// Drops the first character of the customer id. For example "X42" gives "42", a
				// one-character id gives an empty string, and a null or empty id gives an empty
				// string.
				if ( _clienteId != null && _clienteId != string.Empty )
					return _clienteId.Substring(1);
				else
					return string.Empty;
			}
		}
		#endregion

		#region Chiavi nel dataset principale per i group by multipli

			public string GroupKeyPratica { get  { return this._groupKeyPratica; } set { this._groupKeyPratica = value; } }
			public string GroupKeyAttivita { get  { return this._groupKeyAttivita; } set { this._groupKeyAttivita = value; } }
			public string GroupKeyLavoro { get  { return this._groupKeyLavoro; } set { this._groupKeyLavoro = value; } }

		#endregion

		#endregion Public Methods

        public int? TemplateVer { get { return this._templateVer.Get(); } set { this._templateVer.Set(value); } }

			public string TemplateVerDesc { get { return this._templateVerDesc; } set { this._templateVerDesc = value; } }
		public new MovimentoEx Clone() 
		{
			// The keyword new hides Movimento.Clone only for calls made on a MovimentoEx
			// reference. Through ICloneable or a Movimento reference the serialization-based copy
			// runs instead.
			MovimentoEx toRet = new MovimentoEx();
			Type t = typeof(MovimentoEx);
			// GetProperties returns the public properties of MovimentoEx, including inherited
			// ones, so the base movement's read-write values are copied too.
			System.Reflection.MemberInfo[] infos = t.GetProperties();
			foreach (System.Reflection.MemberInfo inf in infos) {
				System.Reflection.PropertyInfo prop= toRet.GetType().GetProperty(inf.Name.ToString());
				// Read-only members such as Errors, _info, ServCodeTypeGroups, GruppoPrestazioni,
				// PracticeYrNr and ClienteCodMnemo are skipped, so the copy keeps its own new
				// instances or recomputes them. Values are copied by reference, so objects such as
				// PrestIndexValues or BozzaAnnoNr end up shared between the original and the copy.
				if ( prop.CanWrite && prop.CanRead  )
					prop.SetValue(toRet, prop.GetValue(this,null),null);
			}
			infos = t.GetFields();
			foreach (System.Reflection.MemberInfo inf in infos) {
				System.Reflection.FieldInfo field= toRet.GetType().GetField(inf.Name.ToString());
				field.SetValue(toRet,field.GetValue(this));
			}
			return toRet;
		}
	}
}
