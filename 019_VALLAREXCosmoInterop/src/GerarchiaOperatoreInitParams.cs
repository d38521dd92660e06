using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Utilizzato insieme all'interfaccia IGerarchiaOperatore per restituire la lista di esplorazione
	/// che verrà visualizzata nella maschera principale
	/// </summary>
	[Serializable()]
	public class GerarchiaOperatoreInitParams
	{
      /// <summary>
      /// Specifica il criteri di inizializzazione dela gerarchia di esplorazione
      /// </summary>
		public InitConditionEnum InitCondition {get {return _initCondition;} set {_initCondition = value;}}
      /// <summary>
      /// specifica l'username a cui riferirsi, sono criterio per InitDirectiveEnum =
      /// - createForUsername
      /// - createForAllAdmins
      /// </summary>
		public string UsernameRel {get {return _usernameRel;} set {_usernameRel = value;}}
		/// <summary>
		/// A fresh instance has InitCondition undefined (0), so callers must set it before the
		/// hierarchy is built.
		/// </summary>
		InitConditionEnum _initCondition;
		/// <summary>
		/// UsernameRel is only meaningful for createForUsername and createForAllAdmins; with
		/// undefined it is ignored by these types.
		/// </summary>
		string _usernameRel;
      /// <summary>
      /// Criterio di inizializzazione della gerarchia di esplorazione.
      /// </summary>
      public enum InitConditionEnum
      {
         /// <summary>
         /// non inizializzata
         /// </summary>
         undefined = 0,
         /// <summary>
         /// iniziliaizza a partire dall'UsernameRel specificato
         /// </summary>
         createForUsername = 1,
         /// <summary>
         /// inializza gli elementi a partire da tutti i livelli "admin"
         /// </summary>
         createForAllAdmins = 2
      }
	}
}
