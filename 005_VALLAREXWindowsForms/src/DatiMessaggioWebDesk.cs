/*
 * Top-level JSON object whose exchange key holds the actual message.
 */
using Newtonsoft.Json;

namespace VALLAREX.Windows.Forms
{
   public class DatiMessaggioWebDesk
    {
        public DatiMessaggio exchange { get; set; }
    }
}
