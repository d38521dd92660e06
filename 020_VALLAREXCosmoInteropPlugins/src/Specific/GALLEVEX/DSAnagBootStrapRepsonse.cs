/*
 * This part of the partial DSResponse adds one DSResult. DSResult holds a GALLEVEX destination id,
 * an integer code, a description and a bootstrap timestamp. Its members are pass-through
 * properties with no checks, so unset values stay 0, null or DateTime.MinValue.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.GALLEVEX
{
    public partial class DSResponse
    {

        public DSResult DSAnagResult;
    }

    

    public class DSResult
    {
        private int iD_GALLEVEX_DEST;
        

        public int ID_GALLEVEX_DEST
        {
            get { return iD_GALLEVEX_DEST; }
            set { iD_GALLEVEX_DEST = value; }
        }

        private int codice;

        public int Codice
        {
            get { return codice; }
            set { codice = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private DateTime dSAnagBootStrapTime;

        public DateTime DSAnagBootStrapTime
        {
            get { return dSAnagBootStrapTime; }
            set { dSAnagBootStrapTime = value; }
        }
    }
}
