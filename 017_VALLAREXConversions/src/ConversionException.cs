using System;

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Classe base delle Exceptions del framework Conversioni
    /// </summary>
    public class ConversionException : Exception
    {
        /// <summary>Costruttore non invocabile</summary>
        public ConversionException()
        { }

        /// <summary>Costruttore di istanza standard</summary>
        /// <param name="pMsg">Messaggio di errore</param>
        public ConversionException(string pMsg)
            : base(pMsg)
        { }

        /// <summary>Costruttore di istanza standard</summary>
        /// <param name="pMsg">Messaggio di errore</param>
        /// <param name="pCode">Errore codice</param>
        public ConversionException(int pCode, string pMsg)
            : base(pMsg)
        { _code = pCode; }

        /// <summary>Costruttore di istanza standard</summary>
        /// <param name="pMsg">Messaggio di errore</param>
        /// <param name="pExc">Errore originale intercettato</param>
        public ConversionException(string pMsg, Exception pExc)
            : base(pMsg, pExc)
        { }

        /// <summary>Costruttore di istanza standard</summary>
        /// <param name="pMsg">Messaggio di errore</param>
        /// <param name="pCode">Errore codice</param>
        /// <param name="pExc">Errore originale intercettato</param>
        public ConversionException(int pCode, string pMsg, Exception pExc)
            : base(pMsg, pExc)
        { _code = pCode; }

        /// <summary>
        /// Codice specifico di questo genere di eccezioni
        /// <list>
        /// <listheader>Il codice generico ancora valido per questa classe è:</listheader>
        /// <item>GENERIC_ERROR, se non si sa co sa impostare ma si vuole inviare cmq un codice</item>
        /// </list>
        /// </summary>
        public int Code
        { get { return _code; } }

        /// <summary>
        /// Codice dell'errore, -1 default
        /// </summary>
        protected int _code = -1;

        ///<summary>Codice di errore generico pe le conversioni</summary>
        public const int GENERIC_ERROR = 1000;
        /// <summary>
        /// Manifest.xml non valido
        /// </summary>
        public const int MANIFEST_NOT_VALID = 1000;

        /// <summary>
        /// Codici delle DataConversionException, come le lanciano DBHandler e CosmoDB
        /// </summary>
        public enum ConversionExceptionCode
        {
            NoConnectionDataForVALLAREXAccess = DataConversionException.AUTHENTICATION_ERROR,
            SqlServerErrNoService = DataConversionException.SERVER_ERROR,
            SqlServerNotConnectable = DataConversionException.DBMISSING_ERROR,
            SqlServerErrDatabaseLocked = DataConversionException.DBBUSY_ERROR,
            SqlServerErrBuildDb = DataConversionException.DBCREATE_ERROR,
            SqlServerRegUsrLocked = DataConversionException.NOPATH_ERROR,
            ConsistencyOfDatabaseCorrupted = DataConversionException.DBVERSION_ERROR
        }
    }

    /// <summary>
    /// Codici di errore del motore delle conversioni
    /// </summary>
    public static class ErrCode
    {
        public const int CosmoDbException = DataConversionException.DBCREATE_ERROR;
    }
}
