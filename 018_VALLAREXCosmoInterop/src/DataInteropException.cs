using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Eccezione da utilizzare per segnalare problemi generati dal DataWizard.
    /// </summary>

    [System.SerializableAttribute()]
    public class DataInteropException : InteropException
    {
        /// <summary>
        /// Codice di errore generico.
        /// </summary>
        public const int GENERIC_DATA_ERROR = 11000;

        /// <summary>
        /// Codice di errore di primary key violation.
        /// </summary>
        public const int PK_VIOLATION = 11010;

        /// <summary>
        /// Codice di errore di chiave esterna non risolvibile (foreign key violation).
        /// </summary>
        public const int DATA_INTEGRITY_VIOLATION = 11100;

        /// <summary>
        /// Costruttore vuoto.
        /// </summary>
        public DataInteropException() : base() { }
        
        /// <summary>
        /// Costruttore standard.
        /// </summary>
        /// <param name="pMsg">Messaggio di errore.</param>
        public DataInteropException(string pMsg) : base(pMsg) { }

        /// <summary>
        /// Costruttore standard.
        /// </summary>
        /// <param name="pCode">Codice di errore.</param>
        /// <param name="pMsg">Messaggio di errore.</param>
        public DataInteropException(int pCode, string pMsg) : base(pCode, pMsg) { }

        /// <summary>
        /// Costruttore standard.
        /// </summary>
        /// <param name="pMsg">Messaggio di errore.</param>
        /// <param name="pExc">Eccezione incapsulata.</param>
        public DataInteropException(string pMsg, Exception pExc) : base(pMsg, pExc) { }

        /// <summary>
        /// Costruttore standard.
        /// </summary>
        /// <param name="pCode">Codice di errore.</param>
        /// <param name="pMsg">Messaggio di errore.</param>
        /// <param name="pExc">Eccezione incapsulata.</param>
        public DataInteropException(int pCode, string pMsg, Exception pExc) : base(pCode, pMsg, pExc) { }

        /// <summary>
        /// Costruttore standard per serializzazione.
        /// </summary>
        /// <param name="pInfo">Informazioni sulla serializzazione.</param>
        /// <param name="pContext">Contesto della serializzazione.</param>
        public DataInteropException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }

        /// <summary>
        /// Serializzazione dell'oggetto.
        /// </summary>
        /// <param name="pInfo">Informazioni sulla serializzazione.</param>
        /// <param name="pContext">Contesto della serializzazione.</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
        {
            base.GetObjectData(pInfo, pContext);
        }
    }
}
