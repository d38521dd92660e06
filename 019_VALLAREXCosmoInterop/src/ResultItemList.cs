using System;

using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe che rappresenta l'insieme dei contratti, indispensabile per il salvataggio in sessione.
	/// </summary>
	[Serializable]
	public class ResultItemContrattiList : ResultItemList
    {
        /// <summary>
        /// Hides the base indexer so callers get a typed contract; the getter throws an invalid
        /// cast if a non-contract item was stored through the base list.
        /// </summary>
        new public ResultItemContratto this[int index]
        {
            get { return (ResultItemContratto)(base[index]); }
            set { base[index] = value; }
        }

        /// <summary>
        /// Returns the first contract whose Id matches; a null id matches only a contract with a
        /// null Id, and null is returned when nothing matches or the list is empty.
        /// </summary>
        public ResultItemContratto Find(int? id)
        {
            ResultItemContratto pRIC = null;
            foreach (ResultItemContratto contratto in this)
            {
                if (contratto.Id == null && id == null)
                {
                    pRIC = contratto;
                    break;
                }
                else if ((contratto.Id != null && id != null) && (contratto.Id.Value == id.Value))
                {
                    pRIC = contratto;
                    break;
                }

            }
            return pRIC;
        }
    }

    /// <summary>
    /// Classe che rappresenta l'insieme delle pratiche, indispensabile per il salvataggio in sessione.
    /// </summary>
	[Serializable]
	public class ResultItemPraticheList : ResultItemList
    {
        /// <summary>
        /// Typed view over the base indexer; storing a non-matter item through the base list makes
        /// this getter throw on read.
        /// </summary>
        new public ResultItemPratica this[int index]
        {
            get { return (ResultItemPratica)(base[index]); }
            set { base[index] = value; }
        }
    }

    /// <summary>
    /// Classe che rappresenta base per le liste di movimenti, attività e lavori
    /// </summary>
    [Serializable]
    public class ResultItemMSRList : ResultItemList
    {

        /// <summary>
        /// Initialised here, but AddErrors still recreates it if it has become null.
        /// </summary>
        private ErrorClassList _errors = new ErrorClassList();

        /// <summary>
        /// Gets the errors of the collection
        /// </summary>
        public ErrorClassList Errors
        {
            get { return this._errors; }
        }

        /// <summary>
        /// Set the errors of the collection
        /// </summary>
        /// <param name="pErrorClassList">The errors to set </param>
        public void AddErrors(ErrorClassList pErrorClassList)
        {
            // A null list is ignored rather than clearing or replacing the current errors.
            if (pErrorClassList != null)
            {
                if (this._errors == null)
                {
                    this._errors = new ErrorClassList();
                }
                // Errors are appended, so adding the same list twice duplicates its entries.
                this._errors.AddRange(pErrorClassList);
            }
        }
    }

    /// <summary>
    /// Classe che rappresenta l'insieme delle rate del contratto, indispensabile per il salvataggio in sessione.
    /// </summary>
	[Serializable]
	public class ResultItemRateList : ResultItemMSRList
    {
        /// <summary>
        /// Typed view over the base indexer; the cast fails if an item of another type was put in
        /// the list.
        /// </summary>
        new public ResultItemRata this[int index]
        {
            get { return (ResultItemRata)(base[index]); }
            set { base[index] = value; }
        }
    }

    /// <summary>
    /// Classe che rappresenta l'insieme dei movimenti, indispensabile per il salvataggio in sessione.
    /// </summary>
	[Serializable]
	public class ResultItemMovimList : ResultItemMSRList
    {
        /// <summary>
        /// Adds a list of ResultItemMovimList
        /// </summary>
        /// <param name="pResultItemMovimList">The list of movements to add</param>
        public void AddList(ResultItemMovimList pResultItemMovimList)
        {
            // A null argument leaves both items and errors unchanged.
            if (pResultItemMovimList != null)
            {
                // Items go in before the errors, and the source list's errors are appended to
                // ours, keeping any already collected.
                this.AddRange(pResultItemMovimList);
                this.AddErrors(pResultItemMovimList.Errors);
            }
        }

        /// <summary>
        /// Typed view over the base indexer; the getter throws if a non-movement item sits in the
        /// list.
        /// </summary>
        new public ResultItemMovim this[int index]
        {
            get { return (ResultItemMovim)(base[index]); }
            set { base[index] = value; }
        }
    }
}
