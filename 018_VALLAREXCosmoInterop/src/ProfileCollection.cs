using System;
using System.Collections;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins.ExtendedInfo;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Rappresenta la collezione di profili utile in ogni tipo operator'.
	/// </summary>
	[Serializable]
	public class ProfileCollection : CollectionBase, IEntityWithExtendedInfo
	{
        /// <summary>
        /// Indica che la lista è cambiata o meno.
        /// </summary>
		private bool _changed = false;

		/// <summary>
		/// Indica se tutti i profili siano dello stesso tipo o meno.
		/// </summary>
		public bool AllProfilesAreOftheSameType(bool pConsiderProfilesWithPartition)
		{
            using (TraceContext tc = new TraceContext())
            {
                // An empty collection counts as uniform.
                if (this.Count == 0)
                    return true;

                Profile lfirstProfile = null;
                foreach (Profile p in this)
                {
                    // With pConsiderProfilesWithPartition false, profiles that have a partition
                    // are ignored both when choosing the reference profile and when comparing.
                    if (pConsiderProfilesWithPartition || string.IsNullOrEmpty(p.Partition))
                    {
                        lfirstProfile = p;
                        tc.TraceMessage("lfirstProfile.Mode=" + lfirstProfile.Mode + " lfirstProfile.ID=" + lfirstProfile.ID
                            + " lfirstProfile.Partition=" + lfirstProfile.Partition);
                        break;
                    }
                }
                // If every profile is partitioned and those are excluded, no reference is found
                // and the result is true.
                if (lfirstProfile != null)
                {
                    foreach (Profile lp in this)
                    {
                        tc.TraceMessage("lp.Mode=" + lp.Mode + " lp.ID=" + lp.ID + " lp.Partition=" + lp.Partition);
                        if (pConsiderProfilesWithPartition || string.IsNullOrEmpty(lp.Partition))
                        {
                            // Only Mode is compared. For example, Open, Open, Closed returns false
                            // at the third profile.
                            if (lfirstProfile.Mode != lp.Mode)
                                return false;
                        }
                    }
                }
                return true;
            }
		}

		/// <summary>
		/// Ritorna true se l'intera collezione o un profilo all'interno sono cambiati.
		/// </summary>
		public bool Changed
		{
			// True if membership changed through Add, AddRange, Insert or Remove, or if any
			// contained profile reports Changed. Nothing in this class ever clears _changed.
			get{ return (this._changed || ProfilesContentChanged());}
		}

		/// <summary>
		/// Metodo responsabile di restituire un profilo
		/// in base alla sua posizione.
		/// </summary>
		public Profile this[int pIndex]
		{
			get
			{
				return (Profile)this.List[pIndex];
			}
		}

		/// <summary>
		/// Metodo responsabile di aggiungere un profilo.
		/// </summary>
		public Profile Add(Profile pProfile)
		{
			this.List.Add(pProfile);
			this._changed = true;
			return (pProfile);
		}

		/// <summary>
		/// Metodo responsabile di aggiungere un interval di profili.
		/// </summary>
		public int AddRange(Profile[] pProfiles)
		{
			int c = 0;
			foreach (Profile lp in pProfiles)
			{
				this.Add(lp);
				c++;
			}
			// Add has already set the flag, but this also marks the collection when the array is
			// empty; a null array throws before that.
			this._changed = true;
			return (c);
		}

		/// <summary>
		/// Metodo responsabile di inserire un profilo in una certa posizione.
		/// </summary>
		public void Insert(int pIndex, Profile pProfile)
		{
			this.List.Insert(pIndex, pProfile);
			this._changed = true;
		}

		/// <summary>
		/// Metodo responsabile di rimuovere un profilo.
		/// </summary>
		public void Remove(Profile pProfile)
		{
			// The flag is set even when the profile was not in the list and nothing was removed.
			this.List.Remove(pProfile);
			this._changed = true;
		}

		/// <summary>
		/// Metodo responsabile di restituire se esiste un profilo.
		/// </summary>
		public bool Contains(Profile pProfile)
		{
			return List.Contains(pProfile);
		}

		/// <summary>
		/// Metodo responsabile di restituire la posizione di un profilo.
		/// </summary>
		public int IndexOf(Profile pProfile)
		{
			return List.IndexOf(pProfile);
		}

		/// <summary>
		/// Metodo responsabile di restituire se un profilo esiste in base al suo id.
		/// </summary>
		public bool ContainsId(string pId)
		{
			foreach (Profile lp in List)
			{
				// Exact, case-sensitive ID match; the first hit wins, so duplicate IDs are not
				// detected.
				if (lp.ID == pId)
					return true;
			}
			return false;
		}

		#region ProfilesContentChanged()
		/// <summary>
		/// Metodo responsabile di indicare se il contenuto di un profilo è cambiato
		/// o meno.
		/// </summary>
		/// <returns>Se il contenuto è cambiato o meno.</returns>
		private bool ProfilesContentChanged()
		{
			foreach (Profile p in this.List)
			{
				if (p.Changed)
					return true;
			}
			return false;
		}
		#endregion

        /// <summary>
        /// Every EntityState and ExtendedInfo accessor on this collection throws, so callers
        /// working through IEntityWithExtendedInfo must not touch these members on a
        /// ProfileCollection.
        /// </summary>
        public EntityState EntityState
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Hashtable ExtendedInfo
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #region IEntityWithExtendedInfo Membri di

        EntityState IEntityWithExtendedInfo.EntityState
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        Hashtable IEntityWithExtendedInfo.ExtendedInfo
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
}
}
