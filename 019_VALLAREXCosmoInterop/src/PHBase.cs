/*
 * A serializable Hashtable that subclasses use as a keyed parameter bag. Its typed getters and
 * setters each pass this table and a key to the matching StudioClassesUtils method. AddKey copies
 * values out by key into a caller's list.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe base per parametri chiamata metodo studio
	/// </summary>
	[Serializable]
	public class PHBase: Hashtable
	{
        protected Hashtable DescBag;

		public PHBase()
		{
		}

        /// <summary>
        /// Hashtable implements ISerializable, so deserializing a derived type calls this protected
        /// constructor; without it, deserialization of PHBase or its subclasses fails.
        /// </summary>
        protected PHBase(SerializationInfo info, 
                                StreamingContext context)
            : base(info, context)
        {		
        }

        /// <summary>
        /// Appends exactly one element per call, so after several calls the list position matches
        /// the order in which keys were asked for. A missing key and a key stored with a null value
        /// both append null and cannot be told apart.
        /// </summary>
        protected void AddKey(ArrayList l, object k)
        {
            //metodo di uso interno di aggregazione
            //dei result set dei metodi delle sottoclassi

            if (this.ContainsKey(k))
            {
                l.Add(this[k]);
            }
            else
            {
                l.Add(null);
            }
        }

        protected int GetIntSafe(string key)
        {
            return StudioClassesUtils.GetIntSafeI(this, key);
        }
        protected int? GetNIntSafe(string key)
        {
            return StudioClassesUtils.GetNIntSafeI(this, key);
        }
        protected void SetInt(string key, int value)
        {
            StudioClassesUtils.SetIntI(this, key, value);
        }

        protected string GetStringSafe(string key)
        {
            return StudioClassesUtils.GetStringSafeI(this, key);
        }
        protected DateTime? GetNDateTimeSafe(string key)
        {
            return StudioClassesUtils.GetNDateTimeSafeI(this, key);
        }
        protected void SetString(string key, string value)
        {
            StudioClassesUtils.SetStringI(this, key, value);
        }

        protected ArrayList GetArrayListSafe(string key)
        {
            return StudioClassesUtils.GetArrayListSafeI(this, key);
        }

        protected void ArrayListAddValue(string key, object value)
        {
            StudioClassesUtils.ArrayListAddValueI(this, key, value);
        }
	}
}
