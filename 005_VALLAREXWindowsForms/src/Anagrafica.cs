/*
 * Plain data classes that Newtonsoft.Json fills from page messages, matching property names to
 * JSON keys, so the lower-case and underscore spellings must stay as they are. Anagrafica carries
 * the two result pages and a list of Elemento entries. Each entry holds an ElementoAnagrafica with
 * its codes and description, lists of supplies and studies, and a year and month kept as strings.
 * The password-change variant carries a single element instead, and the redirect variant carries a
 * URL with a list of browsers and their priorities.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VALLAREX.Windows.Forms
{
    public class Anagrafica
    {
        public string pagina_finale { get; set; }
        public string pagina_errore { get; set; }
        public IList<Elemento> elementi { get; set; }
    }

    public class AnagraficaCambioPswd
    {
        public string pagina_finale { get; set; }
        public string pagina_errore { get; set; }
        public ElementoCambioPassword elemento { get; set; }
    }


    public class ElementoCambioPassword
    {
        public string codiceStudio { get; set; }
        public string codiceOperatore { get; set; }
        public string password { get; set; }
    }

    public class AnagraficaRedirectBrowser
    {
        public string redirect_url { get; set; }
        public IList<ElementoRedirectBrowser> redirect_browser { get; set; }
    }

    public class ElementoRedirectBrowser
    {
        /// <summary>
        /// Priority is kept as the text received; nothing here converts it to a number.
        /// </summary>
        public string priorita { get; set; }
        public string browser { get; set; }
    }

    public class Elemento
    {
        public ElementoAnagrafica anagrafica { get; set; }
        public IList<Fornitura> forniture { get; set; }
        public IList<StudioSettore> studi_settore { get; set; }    
        public string anno { get; set; }
        public string mese { get; set; }
    }

    public class Fornitura
    {
        public string idFornitura { get; set; }
    }

    public class StudioSettore
    {
        public string codiceStudioSettore { get; set; }
        public string anno { get; set; }
    }

    public class ElementoAnagrafica
    {
        public string id { get; set; }
        public string codmnm { get; set; }
        public string tipo_persona { get; set; }
        public IList<Codici> codici { get; set; }
        public string codfis { get; set; }
        public string descrizione { get; set; }
    }
}
