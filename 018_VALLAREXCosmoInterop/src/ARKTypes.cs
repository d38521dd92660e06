/*
 * Declares the WCF contract IARKManager. ArchiviaDocumento and ArchiviaeStoricizzaDocumento take a
 * full document plus its bytes, NuovaVersioneDocumento takes a version request plus bytes,
 * StoricizzaDocumento takes a document ID and a version, and LeggeDocumento returns a full
 * document.
 */
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using System.ServiceModel;

namespace VALLAREX.Cosmo.Interop 
{
	[ServiceContract()]
	public interface IARKManager
	{
        [OperationContract()]
        DocumentResultWS ArchiviaDocumento(ARKDocumentoFullWS documentoWS, byte[] pDocContent);	
		
        [OperationContract()]
        DocumentResultWS NuovaVersioneDocumento(ARKNuovaVersioneRequest pDocumentoWS, byte[] pDocContent);

        [OperationContract()]
        ARKRispostaWS StoricizzaDocumento(int pIdAnagraficaDocumento, int pVersione);

        [OperationContract()]
        DocumentResultWS ArchiviaeStoricizzaDocumento(ARKDocumentoFullWS documentoWS, byte[] pDocContent);

        [OperationContract()]
        ARKDocumentoFullWS LeggeDocumento(ARKDocumentoFullWS pDocumentoWS);
	}

    /// <summary>
    /// Has no ServiceContract attribute, so WCF does not expose it as a contract; each call takes
    /// an int document ID and a client ID string and returns nothing.
    /// </summary>
    public interface IARKManagerDirezioneStudio
    {
        void  ArchiviaDocumentoDS(int pDocID, string pIDCliente);
        void  StoricizzaDocumentoDS(int pDocID, string pIDCliente);
        void  ArchiviaeStoricizzaDocumentoDS(int pDocID, string pIDCliente);
    }
}
