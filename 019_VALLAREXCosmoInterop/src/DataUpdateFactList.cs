/*
 * Holds the validity periods of one registry entry as an untyped ArrayList of
 * DataUpdateFactElement, and sorts, merges, searches and navigates them in place. Most operations
 * depend on list order. SetAttribute first sorts ascending by start date and then marks the first
 * and last element. FindNext and FindPrevious scan only forward or backward from an element's
 * position, so they expect that ascending order. All date comparisons use DateCompare, which looks
 * at the date part only and puts a missing date before any real one, while the two subclasses
 * group elements into Hashtables of sublists keyed by a value from each element's ExtraInfo.
 */
namespace VALLAREX.Cosmo.Interop {
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using VALLAREX.Utils;

/// <summary>
/// Descrive l'elenco dei dati di un'anagrafica
/// </summary>
[Serializable]
public class DataUpdateFactList : ArrayList
{
    /// <summary>
    /// Builds a new list with the same element references whose DataType equals pDataType, in their
    /// current order, or an empty list when none match; the foreach cast requires every item to be
    /// a DataUpdateFactElement.
    /// </summary>
    public DataUpdateFactList SelectByType(DataUpdateFactElement.DataTypeEnum pDataType)
    {
        DataUpdateFactList ret = new DataUpdateFactList();
        foreach(DataUpdateFactElement element in this)
        {
            if (element.DataType == pDataType)
            {
                ret.Add(element);
            }
        }
        return ret;
    }

    /// <summary>
    /// Direzione di ordinamento
    /// </summary>
    public enum SortDirectionEnum
    {
        /// <summary>
        /// Dal più vecchio al più recente
        /// </summary>
        fromOldToNew = 0,
        /// <summary>
        /// Dal più recente al più vecchio
        /// </summary>
        fromNewToOld = 1
    };

    /// <summary>
    /// Aggiunge gli element di una lista secondo la data, mantenendo l'ordinamento indicato
    /// </summary>
    /// <param name="pList">Lista da aggiungere</param>
    /// <param name="pSortDirection"></param>
    public void AddMerge(DataUpdateFactList pList, SortDirectionEnum pSortDirection)
    {
        // Each incoming element goes before the first existing element it should precede: for
        // fromNewToOld, one that starts earlier than it does; for fromOldToNew, one that starts
        // later. Equal dates never stop the scan, so it lands after existing elements with the
        // same date. The result stays ordered only if this list was already ordered in the same
        // direction. Example with fromOldToNew: this list is [Jan, Mar] and Feb is added; Feb vs
        // Jan gives 1, Feb vs Mar gives -1, so Feb is inserted at 1.
        foreach(DataUpdateFactElement element in pList)
        {
            int insertPosition = -1;
            for(int i=0; i<Count; i++)
            {
                DataUpdateFactElement cmpElement = (DataUpdateFactElement)this[i];
                int dateCompare = DateCompare(element.StartDate, cmpElement.StartDate);
                if (pSortDirection == SortDirectionEnum.fromNewToOld && dateCompare>0 ||
                    pSortDirection == SortDirectionEnum.fromOldToNew && dateCompare<0)
                {
                    insertPosition = i;
                    break;
                }
            }
            // Still -1 means no element qualified, so the element goes at the end.
            if (insertPosition >= 0)
            {
                Insert(insertPosition, element);
            }
            else
            {
                Add(element);
            }
        }
    }
    /// <summary>
    /// Exchange sort on IsPrior that swaps any later element that should come first into position
    /// i. The resulting order puts open-ended periods first, newest start first. Closed periods
    /// follow, latest end date first, with equal end dates ordered by earlier start first.
    /// </summary>
    public void SortToDisplay()
    {
        for(int i=0; i<Count - 1;i++)
        {
            for(int j=i+1; j<Count; j++)
            {
                // Both elements are re-read on every inner step because a swap has already
                // replaced this[i].
                DataUpdateFactElement element1 = (DataUpdateFactElement)this[i];
                DataUpdateFactElement element2 = (DataUpdateFactElement)this[j];
                if (IsPrior(element2, element1))
                {
                    this[i]=element2;
                    this[j]=element1;
                }

            }
        }

    }
    /// <summary>
    /// Ordina per data di validità (start date)
    /// </summary>
    /// <param name="pSortDirection"></param>
    public void SortByStartDate(SortDirectionEnum pSortDirection)
    {
        // Same exchange sort as SortToDisplay, keyed on the start dates: fromOldToNew swaps when
        // the element at i starts later, and fromNewToOld when it starts earlier. Elements without
        // a start date end up first in ascending order and last in descending order, and elements
        // with equal dates may change places.
        for(int i=0; i<Count - 1;i++)
        {
            for(int j=i+1; j<Count; j++)
            {
                DataUpdateFactElement element1 = (DataUpdateFactElement)this[i];
                DataUpdateFactElement element2 = (DataUpdateFactElement)this[j];
                int dateCompare = DateCompare(element1.StartDate, element2.StartDate);
                if (pSortDirection == SortDirectionEnum.fromNewToOld && dateCompare<0 ||
                    pSortDirection == SortDirectionEnum.fromOldToNew && dateCompare>0)
                {
                    this[i]=element2;
                    this[j]=element1;
                }

            }
        }
    }

    /// <summary>
    /// Determina gli attributi dei dati della lista
    /// </summary>
    public void SetAttribute()
    {
        // Reorders the list itself so that Root and Last follow time order; callers see the new
        // order afterwards.
        SortByStartDate(DataUpdateFactList.SortDirectionEnum.fromOldToNew);
        for(int i=0; i<Count;i++)
        {
            DataUpdateFactElement element = (DataUpdateFactElement)this[i];
            // Clears Root and Last left by an earlier run; Closed is set only on the last element
            // below. A list of one element gets both Root and Last.
            element.Attribute.InnerSet();
            if (i==0) element.Attribute.Root=true;
            if (i==Count-1) 
            {
                element.Attribute.Last=true;
                if (element.EndDate!=null) 
                {
                    element.Attribute.Closed=true;
                }
                else
                {
                    element.Attribute.Closed=false;
                }
            }
        }
    }

    /// <summary>
    /// Ricerca un elemento nella lista sulla base del suo serialid
    /// </summary>
    /// <param name="pSerialId"></param>
    /// <returns></returns>
    public DataUpdateFactElement FindById(int pSerialId)
    {
        // Null when FindPositionById reports -1; otherwise the first element with that SerialId.
        DataUpdateFactElement ret = null;
        int position = FindPositionById(pSerialId);
        if (position >=0)
            ret = (DataUpdateFactElement)this[position];
        return ret;
    }
    /// <summary>
    /// Linear scan that returns the index of the first matching SerialId, or -1.
    /// </summary>
    private int FindPositionById(int pSerialId)
    {
        int pos = -1;
        for(int i=0;i<Count;i++)
        {
            DataUpdateFactElement el = (DataUpdateFactElement)this[i];
            if (el.SerialId == pSerialId) {pos=i;break;}
        }
        return pos;
        
    }

    /// <summary>
    /// Ritorna l'ultimo della lista
    /// </summary>
    /// <returns></returns>
    public DataUpdateFactElement GetLast()
    {
        // Last by position, not by date, so it is the newest only after an ascending sort; null on
        // an empty list.
        DataUpdateFactElement ret = null;
        if (Count>0) ret = (DataUpdateFactElement)this[Count-1];
        return ret;
    }
    /// <summary>
    /// Trova l'elemento successivo a quello referenziato (quello a seguire nel tempo)
    /// </summary>
    /// <param name="pElement"></param>
    /// <returns></returns>
    public DataUpdateFactElement FindNext(DataUpdateFactElement pElement)
    {
        DataUpdateFactElement ret=null;
        // An open-ended element has no successor, so null comes back at once. The element is found
        // by SerialId, not by reference, and only later positions are searched, which relies on
        // ascending order. A match must start exactly one day after the end date: an element
        // ending 31 March is followed by one starting 1 April, while a gap or an overlap gives
        // null.
        if (pElement.EndDate != null)
        {
            int posBase = FindPositionById(pElement.SerialId);
            if (posBase >=0)
            {
                for(int i=posBase+1; i<=Count-1; i++)
                {
                    DataUpdateFactElement iElement = (DataUpdateFactElement)this[i];
                    if (iElement.StartDate != null && iElement.StartDate.Value.Date.AddDays(-1) == pElement.EndDate.Value.Date)
                    {
                        ret = iElement;
                        break;
                    }
                }
            }
        }
        return ret;
    }
    /// <summary>
    /// Trova l'elemento precedente a quello referenziato
    /// </summary>
    /// <param name="pElement"></param>
    /// <returns></returns>
    public DataUpdateFactElement FindPrevious(DataUpdateFactElement pElement)
    {
        DataUpdateFactElement ret=null;
        // Mirror of FindNext: it needs a start date, scans backwards and accepts a period whose
        // end date plus one day equals this start date.
        if (pElement.StartDate != null)
        {
            int posBase = FindPositionById(pElement.SerialId);
            if (posBase >=0)
            {
                for(int i=posBase-1; i>=0; i--)
                {
                    DataUpdateFactElement iElement = (DataUpdateFactElement)this[i];
                    if (iElement.EndDate != null && iElement.EndDate.Value.Date.AddDays(1) == pElement.StartDate.Value.Date)
                    {
                        ret = iElement;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// True when pItem should be shown before pComparedTo. If both are closed, the later end date
    /// wins, and with equal end dates the earlier start wins. An open-ended item precedes a closed
    /// one, never the reverse, and between two open items the later start wins. Example: end dates
    /// of 30 June against 31 March give true for the June item.
    /// </summary>
    private bool IsPrior(DataUpdateFactElement pItem, DataUpdateFactElement pComparedTo)
    {
        bool ret = false;
        if (pItem.EndDate != null && pComparedTo.EndDate != null)
        {
            if (pItem.EndDate.Value.Date == pComparedTo.EndDate.Value.Date)
            {
                ret = DateCompare(pItem.StartDate, pComparedTo.StartDate) < 0;
            }
            else
            {
                ret = pItem.EndDate.Value.Date > pComparedTo.EndDate.Value.Date;
            }
        }
        else
        if (pItem.EndDate ==null && pComparedTo.EndDate != null)
        {
            ret = true;
        }
        else
        if (pItem.EndDate !=null && pComparedTo.EndDate == null)
        {
            ret = false;
        }
        else
        {
            ret = DateCompare(pItem.StartDate, pComparedTo.StartDate)>0;
        }
        return ret;
    }

    /// <summary>
    /// Returns -1, 0 or 1 on the date part only, so two times on the same day are equal. A null
    /// sorts before any date and two nulls are equal: null against 1 May gives -1.
    /// </summary>
    private int DateCompare(DateTime? pItem, DateTime? pComparedTo)
    {
        int ret = 0; //uguali
        if (pItem != null && pComparedTo != null)
        {
            if (pItem.Value.Date == pComparedTo.Value.Date)
            {
                ret = 0;
            }
            else
            {
                ret = pItem.Value.Date < pComparedTo.Value.Date ? -1 : 1;
            }
        }
        else
        if (pItem == null && pComparedTo != null)
        {
            ret = -1;
        }
        else
        if (pItem != null && pComparedTo == null)
        {
            ret = 1;
        }
        else
        {
            ret = 0;
        }
        return ret;
    }

    /// <summary>
    /// Aggiunge un'informazione extra nella lista, aggiorna il valore se esiste
    /// </summary>
    /// <param name="pKey"></param>
    /// <param name="pValue"></param>
    public void AddExtraInfo(String pKey, Object pValue)
    {
        // Removing first turns the Hashtable Add, which would throw on an existing key, into an
        // overwrite. Every element ends up referencing the same pValue object.
        foreach(DataUpdateFactElement el in this)
        {
            el.ExtraInfo.Remove(pKey);
            el.ExtraInfo.Add(pKey, pValue);
        }
    }

    /// <summary>
    /// Ricerca il dato puntuale così come definito dalla data passata
    /// </summary>
    /// <param name="pDateAt"></param>
    /// <param name="pDataType"></param>
    /// <returns></returns>
    public DataUpdateFactElement FindAtDate(DateTime pDateAt, DataUpdateFactElement.DataTypeEnum? pDataType)
    {
        DataUpdateFactElement ret = null;
        // Picks the first element in list order whose type matches and whose range Contains the
        // date, matching any type when pDataType is null, or returns null. With overlapping
        // periods, the current order decides which one is found.
        for(int i=0;i<Count;i++)
        {
            DataUpdateFactElement el = (DataUpdateFactElement)this[i];
            if (pDataType != null)
            {
                if (el.DataType != pDataType.Value)
                    continue;
            }
            if (el.Contains(pDateAt, true))
            {
                ret = el;
                break;
            }
        }
        return ret;
    }
    
    /// <summary>
    /// One line per element, written as start-end with short dates and "..." for a missing bound.
    /// </summary>
    public override String ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach(DataUpdateFactElement el in this)
        {
            sb.Append(el.StartDate == null ? "..." : el.StartDate.Value.Date.ToShortDateString());
            sb.Append("-");
            sb.Append(el.EndDate == null ? "..." : el.EndDate.Value.Date.ToShortDateString());
            sb.Append(Environment.NewLine);
        }
        return sb.ToString();
    }
}


/// <summary>
/// Descrive l'elenco dei dati di un'anagrafica
/// </summary>
[Serializable]
public class DataUpdateFactListMasterData : DataUpdateFactList
{
    /// <summary>
    /// Splitta la lista in sottoliste per livello masterdata
    /// </summary>
    public Hashtable SplitByLevel()
    {
        return SplitByLevel(this);
    }

    /// <summary>
    /// Splitta la lista passata in una hashtable con chiave il tipo di indirizzo (campo extrainfo(mdlevel).
    /// Il contenuto è una lista dello stesso tipo
    /// </summary>
    /// <param name="pDataUpdateFactList"></param>
    /// <returns></returns>
    public static Hashtable SplitByLevel(DataUpdateFactList pDataUpdateFactList)
    {
        // Only masterdata elements that carry the mdlevel key are grouped; all others are dropped.
        // Each distinct stored level value becomes a key for a new DataUpdateFactListMasterData
        // that holds its elements in input order.
        Hashtable levels = new Hashtable();
        foreach(DataUpdateFactElement el in pDataUpdateFactList)
        {
            if (el.DataType == DataUpdateFactElement.DataTypeEnum.masterdata && el.ExtraInfo.ContainsKey(DataUpdateFactElement.KEYEXTRAINFO_MASTERDATALEVEL))
            {
                Object level = el.ExtraInfo[DataUpdateFactElement.KEYEXTRAINFO_MASTERDATALEVEL];
                DataUpdateFactListMasterData tmpList = null;
                if (levels.ContainsKey(level))
                {
                    tmpList = (DataUpdateFactListMasterData)levels[level];
                }
                else
                {
                    tmpList = new DataUpdateFactListMasterData();
                    levels.Add(level, tmpList);
                }
                tmpList.Add(el);
            }
        }
        return levels;
    }

    public static DataUpdateFactList ExtractLevel(DataUpdateFactList pDataUpdateFactList, DataUpdateFactElement.DataTypeDetailMasterDataEnum pLevel)
    {
        DataUpdateFactList ret = null;
        // Every call rebuilds all groups; null comes back when no group's key equals the boxed
        // pLevel.
        Hashtable hText = SplitByLevel(pDataUpdateFactList);
        if (hText.ContainsKey(pLevel))
        {
            ret = (DataUpdateFactList)hText[pLevel];
        }
        return ret;
    }

    public static DataUpdateFactList ExtractLevel(DataUpdateFactList pDataUpdateFactList, DataUpdateFactElement pElement)
    {
        DataUpdateFactList ret = null;
        // A null list or element, a non-masterdata element or a missing mdlevel key gives null;
        // otherwise the element's own level selects the group of elements sharing it.
        if (pDataUpdateFactList != null && pElement != null && pElement.DataType == DataUpdateFactElement.DataTypeEnum.masterdata
            && pElement.ExtraInfo.ContainsKey(DataUpdateFactElement.KEYEXTRAINFO_MASTERDATALEVEL))
        {
            ret = ExtractLevel(pDataUpdateFactList, (DataUpdateFactElement.DataTypeDetailMasterDataEnum)pElement.ExtraInfo[DataUpdateFactElement.KEYEXTRAINFO_MASTERDATALEVEL]);
        }
        return ret;
    }

   


}

/// <summary>
/// Descrive l'elenco dei dati di un'anagrafica
/// </summary>
[Serializable]
public class DataUpdateFactListAddress : DataUpdateFactList
{
    /// <summary>
    /// Splitta la lista in sottoliste per tipo di indirizzo
    /// </summary>
    public Hashtable SplitByAddressType()
    {
        return SplitByAddressType(this);
    }

    /// <summary>
    /// Splitta la lista passata in una hashtable con chiave il tipo di indirizzo (campo extrainfo(addresstype).
    /// Il contenuto è una lista dello stesso tipo
    /// </summary>
    /// <param name="pDataUpdateFactList"></param>
    /// <returns></returns>
    public static Hashtable SplitByAddressType(DataUpdateFactList pDataUpdateFactList)
    {
        // Same grouping as SplitByLevel, but over address elements keyed by their addresstype
        // entry; address elements without that entry are skipped.
        Hashtable types = new Hashtable();
        foreach(DataUpdateFactElement el in pDataUpdateFactList)
        {
            if (el.DataType == DataUpdateFactElement.DataTypeEnum.address && el.ExtraInfo.ContainsKey(DataUpdateFactElement.KEYEXTRAINFO_ADDRESSTYPE))
            {
                Object type = el.ExtraInfo[DataUpdateFactElement.KEYEXTRAINFO_ADDRESSTYPE];
                DataUpdateFactListAddress tmpList = null;
                if (types.ContainsKey(type))
                {
                    tmpList = (DataUpdateFactListAddress)types[type];
                }
                else
                {
                    tmpList = new DataUpdateFactListAddress();
                    types.Add(type, tmpList);
                }
                tmpList.Add(el);
            }
        }
        return types;
    }

    public static DataUpdateFactList ExtractAddressType(DataUpdateFactList pDataUpdateFactList, AddressType.TypeEnum pAddressType)
    {
        DataUpdateFactList ret = null;
        // Regroups the whole list on every call and returns the group for pAddressType, or null.
        Hashtable hText = SplitByAddressType(pDataUpdateFactList);
        if (hText.ContainsKey(pAddressType))
        {
            ret = (DataUpdateFactList)hText[pAddressType];
        }
        return ret;
    }

    public static DataUpdateFactList ExtractAddressType(DataUpdateFactList pDataUpdateFactList, DataUpdateFactElement pElement)
    {
        DataUpdateFactList ret = null;
        // Null inputs, a non-address element or a missing addresstype key give null, as in the
        // masterdata overload.
        if (pDataUpdateFactList != null && pElement != null && pElement.DataType == DataUpdateFactElement.DataTypeEnum.address
            && pElement.ExtraInfo.ContainsKey(DataUpdateFactElement.KEYEXTRAINFO_ADDRESSTYPE))
        {
            ret = ExtractAddressType(pDataUpdateFactList, (AddressType.TypeEnum)pElement.ExtraInfo[DataUpdateFactElement.KEYEXTRAINFO_ADDRESSTYPE]);
        }
        return ret;
    }


}



}
