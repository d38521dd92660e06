using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>OperationIntf.getOperGerarchiaRicorsiveFullList</code>
   /// o anche <code>OperationIntf.getOperGerarchiaRicorsiveFull</code> come valore di ritorno. 
	/// Rappresenta una struttura su ci si possono basare delle ricerche una gerarchia di operatori.
   /// </summary>
   [Serializable()]
   public class GerarchiaOperatoreList : ArrayList
   {
		/// <summary>
		/// Restituisce il <code>GerarchiaOperatore</code> trovato o <code>null</code> se non lo trova
		/// </summary>
		/// <param name="pUsername">Username dell'operatore</param>
		/// <returns></returns>
		public GerarchiaOperatore Find(String pUsername)
		{
			// Returns the first match only. Duplicate usernames after the first are never
			// returned.
			int index = FindPos(pUsername);
			if (index >= 0)
				return this[index];
			return null;
		}
      private int FindPos(String pUsername)
      {
         bool found = false;
			int i = 0;
			for(; i < this.Count && !found; i++)
         {
            GerarchiaOperatore de = this[i];
            // The match is case-insensitive. Entries with a null Username are skipped, but a null
            // pUsername throws.
            if (de.Username != null && de.Username.ToLower() == pUsername.ToLower())
            {
               found = true;
               // The break keeps i from being incremented, so FindPos returns the matching index
               // itself.
               break;
            }
         }
			if (found)
				return i;
			return -1;
      }
      /// <summary>
      /// Restituisce il <code>GerarchiaOperatore</code> posizionato all'indice specificato
      /// </summary>
      public new GerarchiaOperatore this[int index]
      {
         // The cast throws when the list holds anything other than a GerarchiaOperatore, because
         // ArrayList accepts any object.
         get { return (GerarchiaOperatore)base[index]; }
         set { base[index] = value; }
      }
   }
}
