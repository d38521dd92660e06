/*
 * A serializable holder for a single billing option flag. The flag is false until the setter
 * changes it.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for BillingApplicationAttributes.
    /// </summary>
    [Serializable()]
    public class BillingApplicationAttributes
    {
        private bool usaPrestazioniNonSoggetteRitenuteAccontoComeOnorario = false;
        public bool UsaPrestazioniNonSoggetteRitenuteAccontoComeOnorario
        {
            get { return usaPrestazioniNonSoggetteRitenuteAccontoComeOnorario; }
            set { usaPrestazioniNonSoggetteRitenuteAccontoComeOnorario = value; }
        }
    }
}
