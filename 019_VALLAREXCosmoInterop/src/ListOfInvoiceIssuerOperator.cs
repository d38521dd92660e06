/*
 * Holds invoice-issuer operators in an untyped ArrayList and derives filtered lists, username
 * lookups, typed projections and change flags from them. Filter and the To... methods build new
 * lists that share the same operator objects, while Clone rebuilds an independent copy by
 * serialization. IsModified and IsTcrModified only read each operator's Status or TcrStatus. Every
 * method casts elements to InvoiceIssuerOperator, so any other element type makes them throw
 * InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ListOfInvoiceIssuerOperator : ArrayList
    {
        /// <summary>
        /// Conditions for Filter; an element is kept only if it meets every condition in the array,
        /// so tcr together with nottcr keeps nothing.
        /// </summary>
        public enum FilterCondEnum
        {
            tcr,
            nottcr,
            notdeleted
        }

        public ListOfInvoiceIssuerOperator()
        { }

        /// <summary>
        /// The new list holds the same element references as pList; the operators themselves are
        /// not copied.
        /// </summary>
        public ListOfInvoiceIssuerOperator(ICollection pList)
            : base(pList) //copia la lista
        { }

        public ListOfInvoiceIssuerOperator Filter(FilterCondEnum[] pFilterCond)
        {
            ListOfInvoiceIssuerOperator result = new ListOfInvoiceIssuerOperator();
            bool valoreDaAggiungere = true;
            foreach (InvoiceIssuerOperator element in this)
            {
                // Reset for each element; once a condition sets it false, the remaining conditions
                // are skipped for that element.
                valoreDaAggiungere = true;
                // Both a null array and an empty array keep every element, since in the empty case
                // the inner loop never runs. Example: with {notdeleted}, an operator whose Status
                // is deleted is dropped and all others are kept.
                if (pFilterCond != null)
                {
                    foreach (FilterCondEnum cond in pFilterCond)
                    {
                        if (valoreDaAggiungere && (cond == FilterCondEnum.nottcr))
                        {
                            valoreDaAggiungere = !element.TitolareCostiRicavi;
                        }
                        if (valoreDaAggiungere && (cond == FilterCondEnum.tcr))
                        {
                            valoreDaAggiungere = element.TitolareCostiRicavi;
                        }
                        if ((valoreDaAggiungere) && (cond == FilterCondEnum.notdeleted))
                        {
                            valoreDaAggiungere = (element.Status != StatusEnum.deleted);
                        }
                    }
                }
                else
                {
                    valoreDaAggiungere = true;
                }
                if (valoreDaAggiungere) result.Add(element);
            }
            return result;
        }

        public InvoiceIssuerOperator FindByUsername(string pUsername)
        {
            return FindByUsername(this, pUsername);
        }

        /// <summary>
        /// Scans the whole list without stopping, so with duplicate usernames the last match wins;
        /// the comparison is ordinal and case-sensitive, and null comes back when nothing matches.
        /// </summary>
        public static InvoiceIssuerOperator FindByUsername(ArrayList l, string pUsername)
        {
            InvoiceIssuerOperator result = null;
            foreach (InvoiceIssuerOperator r in l)
            {
                if (r.Username == pUsername)
                {
                    result = r;
                }
            }
            return result;
        }

        /// <summary>
        /// Indica se ci sono variazioni rispetto al dato caricato
        /// </summary>
        public bool IsModified
        {
            // True as soon as one operator has a Status other than undefined or unchanged; an
            // empty list gives false.
            get
            {
                bool result = false;
                foreach (InvoiceIssuerOperator element in this)
                {
                    if ((element.Status != StatusEnum.undefined) && (element.Status != StatusEnum.unchanged))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Indica se ci sono variazioni rispetto al dato caricato degli operatori titolari costi e ricavi
        /// </summary>
        public bool IsTcrModified
        {
            // Same test as IsModified, applied to TcrStatus instead of Status.
            get
            {
                bool result = false;
                foreach (InvoiceIssuerOperator element in this)
                {
                    if ((element.TcrStatus != StatusEnum.undefined) && (element.TcrStatus != StatusEnum.unchanged))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Restituisce una lista tipizzata di username
        /// </summary>
        /// <returns></returns>
        public List<string> ToUsernameList() 
        {
            // Keeps list order, duplicates and null usernames.
            List<string> result = new List<string>();
            foreach (InvoiceIssuerOperator element in this)
            {
                result.Add(element.Username);
            }
            return result;
        }

        /// <summary>
        /// Restituisce una lista tipizzata di operatori titolari a costi e ricavi
        /// </summary>
        /// <returns></returns>
        public TitolariCostiRicavi ToCostRevenueOwner()
        {
            // Adds every operator without checking TitolareCostiRicavi, so the result holds only
            // owners when this list was already filtered with tcr.
            TitolariCostiRicavi result = new TitolariCostiRicavi();
            foreach (InvoiceIssuerOperator element in this)
            {
                result.Add(element);
            }
            return result;
        }

        public override string ToString()
        {
            // Concatenates each operator's own text with no separator; an empty list yields an
            // empty string.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (InvoiceIssuerOperator item in this)
            {
                sb.Append(item.ToString());
            }
            return sb.ToString();
        }

        public override object Clone()
        {
            // Deep copy by round-tripping through BinaryFormatter: the list and every operator it
            // reaches are rebuilt, so changes to the clone never touch the original; a
            // non-serializable object anywhere in the graph makes Serialize throw.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ichkListingBifForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ibichkListingMemStream = new System.IO.MemoryStream();
            ichkListingBifForm.Serialize(ibichkListingMemStream, this);
            ibichkListingMemStream.Flush();
            ibichkListingMemStream.Position = 0;
            return ichkListingBifForm.Deserialize(ibichkListingMemStream);
        }
    }
}
