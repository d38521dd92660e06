/*
 * IExtendedProps exposes a Hashtable of extra properties. It has only a getter, so callers change
 * entries in place instead of replacing the table. IExtendedPropsEx adds a keyed lookup on top of
 * it.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface IExtendedProps
    {
        Hashtable ExtendedProperties { get; }
    }

    public interface IExtendedPropsEx: IExtendedProps
    {
        /// <summary>
        /// restituisce il valore associato alla chiave solo se esiste la chiave
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        object ExtendedPropertiesSafeGet(object key);
    }
}
