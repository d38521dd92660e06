/*
 * Declares the stream transfer WCF contracts. IWKIStreamDownload1 starts a transfer with GetStream
 * and then fetches further chunks with GetNextchunk, each call being a separate request.
 * IWKIStreamUpload1 queries file information and sends a stream to the server. IWKIStream1 merges
 * both, so one endpoint serves download and upload.
 */
using System.ServiceModel;
using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IWKIStreamDownload1
    {
        /// <summary>
        /// Service Ping
        /// </summary>
        /// <param name="pIn">Input test string</param>
        /// <returns>the test output string</returns>
        [OperationContract]
        string Ping(string pIn);

        /// <summary>
        /// Ottiene lo stream di partenza
        /// </summary>
        /// <param name="StreamRequest"></param>
        /// <returns></returns>
        [OperationContract]
        StreamResponse1 GetStream(StreamRequest1 StreamRequest);

        /// <summary>
        /// Ottiene il prossimo chunk
        /// </summary>
        /// <param name="NextChunkRequest1"></param>
        /// <returns></returns>
        [OperationContract]
        NextChunkResponse1 GetNextchunk(NextChunkRequest1 NextChunkRequest1);

    }

    /// <summary>
    /// Both operations keep OperationContract, so they remain part of IWKIStream1 whatever their
    /// comments say.
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IWKIStreamUpload1
    {
        /// <summary>
        /// OBSOLETO
        /// Ottiene le infomraizoni su uno o una collezione di file
        /// </summary>
        /// <param name="StreamUpToDateReqeust1"></param>
        /// <returns></returns>
        [OperationContract]
        DataCheckResponse1 GetDataInfo(StreamUpToDateRequest1 StreamUpToDateReqeust1);

        /// <summary>
        /// OBSOLETO
        /// Inserisce uno stream nel database
        /// </summary>
        /// <param name="StreamToServerContent1"></param>
        [OperationContract]
        void SendStream(StreamToServerContent1 StreamToServerContent1);

    }

    /// <summary>
    /// The stream service as the client reaches it (IWKIStream1.svc): download and upload in one contract.
    /// </summary>
    [ServiceContract]
    [UseNetDataContractSerializer]
    public interface IWKIStream1 : IWKIStreamDownload1, IWKIStreamUpload1
    {
    }



}
