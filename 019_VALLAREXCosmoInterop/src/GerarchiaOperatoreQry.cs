using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>OperationIntf.getOperGerarchiaRicorsiveFullList</code>, 
   /// rappresenta i criteri di ricerca per una gerarchia di operatori.
	/// </summary>
	[Serializable()]
	public class GerarchiaOperatoreQry
	{
      /// <summary>
      /// se definito, restituisce la gerarchia a partire dall'username specificato, altrimenti null.
      /// Queste due proprietà sono fisse, qundi anche una eventuale ricerca vincolata su di una pratica
      /// partirà sempre dal medesimo username associato ad esse.
      /// </summary>
		public string Username { get {return _username;} set {_username = value;} }
		/// <summary>
      /// se definito, restituisce la gerarchia in relazione all'operatore specificato, altrimenti null.
      /// Al contrario di Username questa eventuale proprietà può subire dei cambiamenti anche a discapito di quella
      /// specificata dalla proprietà Direction. Ad esempio si potrà avere:
      /// - Username = A    - SearchDirection = down2bottom - UsernameRel = C
      /// dato che vi possono essere delle relazioni in cui C collabora con un'altro operatore X, allora
      /// la struttura ritornerà tale relazione e magiri anche le relative dipendenze di secondo livello.
      /// NOTA BENE: l'operatore relativo DEVE OBBLIGATORIAMENTE essere incluso nella ricerca 
      /// con l'operatore fissato da Username in almeno un<u>a delle relazioni</u> definite....
      /// </summary>
		public string UsernameRel { get {return _usernameRel;} set {_usernameRel = value;} }
      /// <summary>
      /// Specifica il tipo di relazione su cui effettuare la ricerca:
      /// - RESPONSABILE: collaboratori e colleghi
      /// - COLLELGA: responsabili, collaboratori e colleghi
      /// - COLLABORATORE: responsabili e colleghi
      /// </summary>
		public UserRelationTypeEnum RelType { get {return _tipoRelazione;} set {_tipoRelazione = value;} }
		/// <summary>
      /// Specifica quale direzione vado ad analizzare, rispetto all'operatore associato a 
      /// <code>Username</code>:
      /// - down1level: elenco diretto dei collaboratori, colleghi e responsabili
      /// - up1level:   eleno inverso dei collaboratori, colleghi e responsabili
      /// - down2bottom: dipendenze indirette a partire dagli elementi di livello 1
      /// - up2top: relazioni indirette a partire dagli elementi di livello 1
      /// <b>Nota Bene: utilizzare "up2top" nel caso ci interessi anche la struttura denominata "down1level"</b>
		/// </summary>
		public SearchDirectionEnum SearchDirection { get {return _searchDirection;} set {_searchDirection = value;} }
		/// <summary>
		/// The relation type defaults to the first member of UserRelationTypeEnum, because nothing
		/// initialises it.
		/// </summary>
		UserRelationTypeEnum _tipoRelazione;
		string _username;
		string _usernameRel;
		/// <summary>
		/// When SearchDirection is never set, a query searches one level up rather than using the
		/// zero value down1level.
		/// </summary>
		SearchDirectionEnum _searchDirection = SearchDirectionEnum.up1level;
      /// <summary>
      /// Indica verso dove vado a cercare gli elementi di relazione (Responsabile, Collaboratore e Collega).
      /// </summary>
      public enum SearchDirectionEnum
      {
         /// <summary>
         /// collaboratori/colleghi di ...
         /// </summary>
         down1level = 0,
         /// <summary>
         /// utenti responsabili diretti di ...
         /// </summary>
         up1level = 1,
         /// <summary>
         /// Dipendenze dei collaboratori diretti / collega di ...
         /// </summary>
         down2bottom = 2,
         /// <summary>
         /// tutti gli utenti responsabili di ...
         /// </summary>
         up2top = 3
      }
	}
}
