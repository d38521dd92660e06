using System;
using System.Runtime;


namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>getOperatorsByPractice</code>, rappresenta la ricerca di operatori inerenti ad
   /// una certa pratica descritta in <code>OperatoriPraticaQry.idpratica</code>. 
	/// </summary>
	[Serializable()]
	public class OperatoriPraticaQry
	{
      /// <summary>
      /// se definito, restituisce l'elenco in possesso di Username, altrimenti null.
      /// </summary>
		public string Username { get {return _username;} set {_username = value;} }
      /// <summary>
      /// se definito, restituisce l'elenco del tipo operatore, altrimenti null.
      /// Valori ammessi:
      /// - TIPOOPERATORI.PROFESSIONISTA
      /// - TIPOOPERATORI.DIPENDENTE
      /// - TIPOOPERATORI.COLLABORATORE
      /// - TIPOOPERATORI.ALL_VALUES (ottiene tutti i tipi di operatori)
      /// </summary>
		public string TipoOperatore { get {return _tipooperatore;} set {_tipooperatore = value;} }
      /// <summary>
      /// se definito, restituisce l'elenco del livello di accesso, altrimenti null.
      /// Valori rappresentati in "AccessLevelComboBox" (AccessLevelEnum):
      /// - ADMIN 
      /// - FULL_ACCESS
      /// - NOACCESS 
      /// - READONLY 
      /// </summary>
		public string TipoAccesso { get {return _tipoaccesso;} set {_tipoaccesso = value;} }
      /// <summary>
      /// codice identificativo della pratica
      /// </summary>
		public int? IdPratica { get {return _idpratica.Get();} set {_idpratica.Set(value);} }
      /// <summary>
      /// codice interno dello studio. inizializzare a <code>null</code> se non previsto
      /// </summary>
		public string IdStudio { get { return _idstudio; } set { _idstudio = value; } }
		/// <summary>
		/// Every filter field starts as null, which the property comments treat as "not specified".
		/// </summary>
		string _username;
		string _tipooperatore;
		string _tipoaccesso;
		string _idstudio;
		/// <summary>
		/// IdPratica goes through NullableInt so that an unset practice id reads back as null
		/// rather than 0.
		/// </summary>
		NullableInt _idpratica = new NullableInt();
	}
}
