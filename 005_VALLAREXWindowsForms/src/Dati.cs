/*
 * Body of a page message: tipo names the kind of request, and each other property holds the
 * payload for one request kind, using the Anagrafica, AnagraficaCambioPswd or
 * AnagraficaRedirectBrowser shapes.
 */
using Newtonsoft.Json;

namespace VALLAREX.Windows.Forms
{
    public class Dati
    {
        /// <summary>
        /// Keys absent from the incoming JSON leave their property null, so a reader must
        /// null-check the section that matches tipo before using it.
        /// </summary>
        public string tipo { get; set; }
        public Anagrafica nuova_anagrafica { get; set; }
        public Anagrafica import_massivo_clienti { get; set; }
        public Anagrafica acquisisci_forniture { get; set; }
        public Anagrafica acquisisci_corrispettivi { get; set; }
        public Anagrafica acquisisci_econto { get; set; }
        public Anagrafica acquisisci_studi_settore { get; set; }
        public Anagrafica acquisisci_invoiceone { get; set; }
        public Anagrafica configurazione_invoice { get; set; }
        public Anagrafica configurazione_smart_hub { get; set; }

        public Anagrafica acquisisci_oneri { get; set; }
        public Anagrafica acquisisci_familiari_a_carico { get; set; }
        public Anagrafica acquisisci_giornaliera { get; set; }
        public Anagrafica acquisisci_familiari_paghe { get; set; }
        public Anagrafica acquisisci_anagrafica_dipendente { get; set; }

        public AnagraficaCambioPswd cambio_password { get; set; }
        public AnagraficaCambioPswd cambio_password_1 { get; set; }
        public AnagraficaRedirectBrowser redirect_browser_esterno { get; set; }
    }
}
