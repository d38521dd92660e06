using System;
using System.Collections;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TitolariCostiRicavi : ArrayList
    {
        /// <summary>
        /// The typed indexer casts to OperatoreGestioneStudio; an element of any other type fails
        /// here on read.
        /// </summary>
        public new OperatoreGestioneStudio this[int index]
        {
            get { return (OperatoreGestioneStudio)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Ricerca il titolare dati il suo username (case insensitive)
        /// </summary>
        /// <param name="username"></param>
        /// <returns>Restituisce null in caso di username non trovato</returns>
        public OperatoreGestioneStudio Find(string username)
        {
            int pos = FindPos(username);
            if (pos >= 0)
            {
                return this[pos];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ricerca la posizione del titolare dati il suo username (case insensitive), 
        /// restituisce -1 se il titolare non viene trovato
        /// </summary>
        public int FindPos(string username)
        {
            bool trovato = false;
            int i;
            for (i = 0; i < base.Count && !trovato; i++)
            {
                OperatoreGestioneStudio tcr = this[i];
                // Null usernames are skipped, but a null argument throws on ToLower once any
                // element has a username.
                if ((tcr.Username != null)
                        && (tcr.Username.ToLower() == username.ToLower()))
                {
                    trovato = true;
                    break;
                }
            }
            if (trovato)
            {
                return i;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Restituisce una lista di stringhe di username
        /// </summary>
        /// <returns></returns>
        public List<string> GetUsernameList()
        {
            // Null usernames are included as null entries.
            List<string> result = new List<string>();
            foreach (OperatoreGestioneStudio item in this)
            {
                result.Add(item.Username);
            }
            return result;
        }
    }
}
