using System;
using System.Collections;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using System.ServiceModel;
using System.ServiceModel.Channels;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;



namespace VALLAREX.Cosmo.Interop
{
#pragma warning disable 1591

    [Serializable()]
    public class DownLoadResult
    {
        public DownloadOutome DownloadOutome;
        /// <summary>
        /// Starts empty. It is filled only when an outcome produces a local copy.
        /// </summary>
        public string PathtoOurCopy="";

        public DownLoadResult(DownloadOutome pDownloadOutome)
        {
            DownloadOutome = pDownloadOutome;
        }

    }

#pragma warning restore 1591

    [Serializable()]
    public class DownLoadRequest
    {
        /// <summary>
        /// Il client si presenta con il contenuto del proprio manifest
        /// SUl server tramite ClientsForConf.ConfigurationChecks
        /// vengono verificate la localizzazione, il nome del file e la sua dimensione reale
        /// </summary>
        public string CurrentClientManifestContent = "";

        /// <summary>
        /// se true viene effettuata solo la fase di check e non avviene la reale la fase di download
        /// </summary>
        public bool CheckOnlyDownloadForClientOutomeDoNotDownloadNewComponents;

    }

    [Serializable()]
    public class NextChunkRequest
    {
        public string ChunkId = "";
    }

    [Serializable()]
    public class NextChunkResponse
    {
        /// <summary>
        /// Le'eventuale contenuto restituito al client che e'stato richiesto
        /// </summary>
        public byte[] Content;

        public string NextChunkId;
        /// <summary>
        /// When true, the client stops requesting, and NextChunkId is not used.
        /// </summary>
        public bool IsLastChunk;
    }

    /// <summary>
    /// cosa restituisco al client all'inizio del processo di apertura
    /// </summary>
    [Serializable()]
    public class DownLoadToClientResponse
    {
        public override string ToString()
        {
            return "DownloadForClientOutome=" + DownloadForClientOutome;
        }
        public DownloadForClientOutome DownloadForClientOutome;            // messaggio di ritorno al launcher

        public string ServerManifestContent;

        /// <summary>
        /// Le'eventuale contenuto restituito al client che e'stato richiesto
        /// </summary>
        public byte[] Content;
        public DownLoadToClientResponse()
        {
        }

        public DownLoadToClientResponse(DownloadForClientOutome pDownloadForClientOutome)
        {
            DownloadForClientOutome = pDownloadForClientOutome;
        }
    }

    [Serializable()]
    public class DownLoadToClientResponse2 : DownLoadToClientResponse
    {


        public override string ToString()
        {
            return "DownloadForClientOutome=" + DownloadForClientOutome + " NextChunkId=" + NextChunkId + " IsLastChunk=" + IsLastChunk;
        }

        /// <summary>
        /// The client passes this back in NextChunkRequest.ChunkId to fetch the following piece.
        /// </summary>
        public string NextChunkId = "";
        /// <summary>
        /// Defaults to true, so a response that never sets the chunk fields reads as a single,
        /// complete transfer.
        /// </summary>
        public bool IsLastChunk = true;

        public DownLoadToClientResponse2()
        {
        }

        public DownLoadToClientResponse2(DownloadForClientOutome pDownloadForClientOutome)
            : base(pDownloadForClientOutome)
        {
        }
    }

    [Serializable()]
    public class CheckRequirementsElement
    {
        public bool _checkResult;
        public string _checkMessage;
        public string _checkDS;
        public string _checkSide;
        public string _checkException;
        public string _checkDescrizione;

        public CheckRequirementsElement()
        {
            // _checkSide and _checkException are not initialized and stay null. _checkMessage is
            // set twice.
            _checkMessage = string.Empty;
            _checkResult = false;
            _checkDS = string.Empty;
            _checkMessage = string.Empty;
            _checkDescrizione = string.Empty;
        }
    }

    /// <summary>
    /// struttura nata solo per drivere unit test utilizzat dalle AcceptanceTest Mode di archiVista
    /// </summary>
    [Serializable()]
    public class DownLoadToClientForTest
    {
        /// <summary>
        /// This is untyped, so readers must know the key and value types; values are presumably
        /// CheckRequirementsElement.
        /// </summary>
        public Hashtable CheckRequirementsList;          // elenco di risultati dei controlliAdditionalTtechicalRequirementsCheck

        /// <summary>
        /// Le'eventuale contenuto restituito al client che e'stato richiesto
        /// </summary>
        public byte[] Content;

        public string NextChunkId = "";
        public bool IsLastChunk = true;
    }
}
