using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>OperationIntf.getOperatoreRelazioneList</code>, 
   /// rappresenta i criteri di ricerca per gli elementi di relazione associati ad un operatore o, in
   /// alternativa ad un operatore, come elemento di relazione. Quasi in pratica la stessa cosa di <code>GerarchiaOperatoriQry</code>.
	/// </summary>
	[Serializable()]
	public class OperatoreRelazioneQry
	{
      /// <summary>
      /// se definito, restituisce la lista di operatori associati per quel tipo di relazione da definire con la proprietà
      /// RelType, altrimenti non specificato. In alternativa trova operatori il cui tipo di relazione ha un'associazione con
      /// l'Operatore specificato (vedi Direction).  
      /// </summary>
		public String Username { get {return _username;} set {_username = value;} }
		/// <summary>
      /// usernameRel = se definito, restituisce l'operatore di relazione specificato secondo il tipo di relazione
      /// RelType, tenendo conto della direzione di relazione Direction. questa proprietà può essere 
      /// inizializzata con valori tipo:
      /// - FIND_OPERATORE_CON_OGNI_TIPO_RELAZIONE, tutti gli operatori associati a Username 
      /// - null, non tiene conto di questa eventuale proprietà
      /// - "username operatore", la proprietà specificata.
		/// </summary>
		public String UsernameRel { get {return _usernamerel;} set {_usernamerel = value;} }
      /// <summary>
      /// tipo di operatore associato a cui interessa trattare: RESPONSABILE, COLLABORATORE e COLLEGA.
      /// </summary>
		public UserRelationTypeEnum RelType { get {return _relType;} set {_relType = value;} }
      /// <summary>
      /// Specifica quale direzione vado ad analizzare, rispetto all'operatore associato ad
      /// <code>Username</code>
      /// </summary>
      public DirectionEnum Direction { get {return _direction;} set {_direction = value;} }
		/// <summary>
		/// RelType defaults to the first member of UserRelationTypeEnum, because nothing
		/// initialises it.
		/// </summary>
		UserRelationTypeEnum _relType;
		string _username;
		string _usernamerel;
      /// <summary>
      /// Direction defaults to straight (0), reading the relation from Username to UsernameRel.
      /// </summary>
      DirectionEnum _direction;
      /// <summary>
      /// Direzione di ricerca in base alla relazione degli operatori associati 
      /// </summary>
      public enum DirectionEnum
      {
         /// <summary>
         /// Ottiene la relazione in "linea diretta", quindi da <code>Username</code> a
         /// <code>UsernameRel</code>
         /// </summary>
         straight = 0,
         /// <summary>
         /// Ottiene la relazione in "linea invertita", quindi da <code>UsernameRel</code> a
         /// <code>Username</code>
         /// </summary>
         reverse = 1
      }
	}
}
