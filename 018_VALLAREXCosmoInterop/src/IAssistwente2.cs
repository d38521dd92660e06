/*
 * One-operation WCF contract: GetAssistnt2URL takes an Assistente2URLRequest and returns an
 * Assistente2URLResponse.
 */
using System.ServiceModel;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Contratto WCF per il recupero dell'URL dell'Assistente2
    /// </summary>
    [ServiceContract()]
    public interface IAssistwente2
    {
        [OperationContract()]
        Assistente2URLResponse GetAssistnt2URL(Assistente2URLRequest lAssistente2URLRequest);
    }
}
