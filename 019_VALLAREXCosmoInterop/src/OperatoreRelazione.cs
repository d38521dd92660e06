using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>OperationIntf.getOperatoreRelazioneList</code>, 
   /// rappresenta una struttura su ci si possono basare delle ricerche di operatori
	/// associati ad una pratica determinata. Per gestire liste di risultati nel caso della gestione
   /// di gerarchie, utilizzare il collegamento <code>OperatoreRelazioneList</code>.
	/// </summary>
	[Serializable()]
	public class OperatoreRelazione
	{
		/// <summary>
      /// Username dell'operatore
		/// </summary>
		public string Username
		{
         get { return _username; }
         set { _username = value; }
		}
      /// <summary>
      /// Cognome dell'operatore
      /// </summary>
		public string Cognome
		{
         get { return _cognome; }
         set { _cognome = value; }
		}
      /// <summary>
      /// Nome dell'operatore
      /// </summary>
		public string Nome
		{
         get { return _nome; }
         set { _nome = value; }
		}
      /// <summary>
      /// Username dell'operatore associato in relazione a Username
      /// </summary>
		public string UsernameRel
		{
         get { return _usernameRel; }
         set { _usernameRel = value; }
		}
      /// <summary>
      /// Cognome dell'operatore associato in relazione a Username
      /// </summary>
		public string CognomeRel
		{
         get { return _cognomeRel; }
         set { _cognomeRel = value; }
		}
      /// <summary>
      /// Nome dell'operatore associato in relazione a Username
      /// </summary>
		public string NomeRel
		{
         get { return _nomeRel; }
         set { _nomeRel = value; }
		}
      /// <summary>
      /// Tipo di relazione esistente tra l'operatore e quello relativo. 
      /// Vedi le definizioni in <code>UserRelationTypeEnum</code>.
      /// </summary>
		public UserRelationTypeEnum RelType
		{
         get { return _relType; }
         set { _relType = value; }
		}
      /// <summary>
      /// Stato di relazione associato all'operatore "figlio" in relazione all'operatore "padre" corrente. 
      /// I valori ammessi sono:
      /// - OperatoreRelazioneStatus.ACTIVE
      /// - OperatoreRelazioneStatus.INACTIVE -- inattiva
      /// </summary>
		public StatusEnum Status
		{
         get { return _status; }
         set { _status = value; }
		}
      
		/// <summary>
		/// Each record holds one directed pair: Username is the operator and the ...Rel fields
		/// describe the related operator. RelType and Status belong to that pair.
		/// </summary>
		string _username;
		string _nome;
		string _cognome;
		string _usernameRel;
		string _nomeRel;
		string _cognomeRel;
		UserRelationTypeEnum _relType;
      StatusEnum _status;
	}
}
