/*
 * Message envelope: type and idParent as sent, plus the Dati payload.
 */
using Newtonsoft.Json;

namespace VALLAREX.Windows.Forms
{
    public class DatiMessaggio
    {
        public string type { get; set; }
        public string idParent { get; set; }
        public Dati data { get; set; }
    }
}
