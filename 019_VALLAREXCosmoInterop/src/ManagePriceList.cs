/*
 * Resolves an invoice issuer to the code of its price list and remembers the answer, calling the
 * delegate only on a cache miss. ManagePrestazione uses the resulting code as part of its
 * service-code cache keys.
 */
using System;
using System.Collections.Generic;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Extensions;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    public class ManagePriceList
    {
        public delegate string GetInvoiceIssuerPriceListDelegate(string pIdStudio, InvoiceIssuerPriceListQry pQry);
        private string _idStudio;
        private GetInvoiceIssuerPriceListDelegate _getInvoiceIssuerPriceList;

        /// <summary>
        /// Keyed by issuer alone, not by date. The first code resolved for an issuer is returned
        /// for every later date, whatever date is passed.
        /// </summary>
        private Dictionary<string, PriceList> _priceList4InvoiceIssuer = new Dictionary<string, PriceList>();

        public ManagePriceList(string pIdStudio, GetInvoiceIssuerPriceListDelegate getInvoiceIssuerPriceList)
        {
            _idStudio = pIdStudio;
            _getInvoiceIssuerPriceList = getInvoiceIssuerPriceList;
        }

        /// <summary>
        /// Holds a code with an optional validity period. The dates stored here are always null.
        /// </summary>
        private class PriceList
        {
            public string Code;
            public DateTime? StartDate;
            public DateTime? EndDate;
            public PriceList(string pCode, DateTime? pStartDate, DateTime? pEndDate)
            {
                Code = pCode;
                StartDate = pStartDate;
                EndDate = pEndDate;
            }
        }

        /// <summary>
        /// The date is sent to the delegate only on a miss. A null or empty result is not cached,
        /// so the next call for that issuer queries again. Errors are traced and rethrown.
        /// </summary>
        public string GetPriceList(string pInvoiceIssuerSubjectTypeAndCode, DateTime pDateAt)
        {
            try
            {
                string result = null;
                //I add a price list in cache about the InvoiceIssuer only.

                if (_priceList4InvoiceIssuer.ContainsKey(pInvoiceIssuerSubjectTypeAndCode))
                {
                    result = _priceList4InvoiceIssuer[pInvoiceIssuerSubjectTypeAndCode].Code;
                }
                else
                {
                    InvoiceIssuerPriceListQry qry = new InvoiceIssuerPriceListQry();
                    qry.SubjectTypeAndCode = pInvoiceIssuerSubjectTypeAndCode;
                    qry.ValidAt = pDateAt;
                    result = _getInvoiceIssuerPriceList(_idStudio, qry);
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Only non-empty codes reach the cache, so a cache hit never returns null
                        // or empty.
                        _priceList4InvoiceIssuer.Add(pInvoiceIssuerSubjectTypeAndCode, new PriceList(result, null, null));
                    }
                }


                return result;
            }
            catch (Exception ex)
            {
                using (TraceContext context2 = new TraceContext())
                {
                    context2.TraceError(ex);
                }
                throw;
            }
        }

    }
}
