/*
 * Company data of a billing subject: logo bytes, NumRegImprese, Provcciaa, liquidation flag,
 * disabling state, REA number and share capital.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia relativa al Logo dello Studio Fatturante S
    /// </summary>
    public interface IInvoiceIssuerData
    {
        /// <summary>
        /// Un attributo del logo dello Studio Fatturante.
        /// </summary>
        byte[] Logo { get; set; }

        string NumRegImprese { get; set; }

        string Provcciaa { get; set; }

        /// <summary>
        /// SoggettoInLiquidazione is a plain bool while CapitaleSociale is nullable, so of the two
        /// only the capital can be left unknown.
        /// </summary>
        bool SoggettoInLiquidazione { get; set; }

        /// <summary>
        /// Proprietà di disabilitazione
        /// </summary>
        Disabling Disabled { get; }

        /// <summary>
        /// Numero REA soggetto fatturante
        /// </summary>
        string NumeroRea { get; set; }

        /// <summary>
        /// Capitale Sociale soggetto fatturante
        /// </summary>
        Nullable<decimal> CapitaleSociale { get; set; }
    }
}
