using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Lista di <code>OperatoreRelazione</code>, utilizzata per gestire i risultati
	/// nel caso della gestione di gerarchie.
   /// </summary>
   [Serializable()]
   public class OperatoreRelazioneList : ArrayList
   {
		/// <summary>
		/// Restituisce l'<code>OperatoreRelazione</code> trovato o <code>null</code> se non lo trova
		/// </summary>
		/// <param name="pUsername">Username dell'operatore</param>
		/// <returns></returns>
		public OperatoreRelazione Find(String pUsername)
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
            OperatoreRelazione de = this[i];
            // The match is case-insensitive. Entries with a null Username are skipped, but a null
            // pUsername throws.
            if (de.Username != null && de.Username.ToLower() == pUsername.ToLower())
            {
               found = true;
               // The break leaves the loop before i++ runs, so i is the index of the match; the
               // !found loop condition alone would overshoot by one.
               break;
            }
         }
			if (found)
				return i;
			return -1;
      }
      /// <summary>
      /// Restituisce l'<code>OperatoreRelazione</code> posizionato all'indice specificato
      /// </summary>
      public new OperatoreRelazione this[int index]
      {
         // The cast throws when the list holds anything other than an OperatoreRelazione, because
         // ArrayList accepts any object.
         get { return (OperatoreRelazione)base[index]; }
         set { base[index] = value; }
      }
   }
}
