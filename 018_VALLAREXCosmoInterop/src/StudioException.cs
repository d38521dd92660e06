/*
 * Exception for studio errors, built on InteropException and carrying the ID of the studio
 * involved. Constructors without a studio ID fill it from a Locale constant, and those without an
 * error code use GENERIC_STUDIO_ERROR. GetObjectData and the serialization constructor carry the
 * studio ID across serialization together with the base data.
 */
using System;
using System.Data;

using System.Text;
using System.ServiceModel;
using System.Runtime.Serialization;
using VALLAREX.Utils ;

namespace VALLAREX.Cosmo.Interop 
{
	[System.Serializable]
	public class StudioException: InteropException
	{
		/// <summary>
		/// Error codes in the 12000 range. No constructor here sets STUDIO_ALREADY_EXISTS; a caller
		/// passes it in through one of the pCode overloads.
		/// </summary>
		public const int GENERIC_STUDIO_ERROR = 12000;
		public const int STUDIO_ALREADY_EXISTS =  12010;

		private string _idstudio;
		/// <summary>
		/// Costruttore
		/// </summary>
		public StudioException():base()
		{
			// Sets _code after the base constructor has run, so the generic studio code replaces
			// whatever code the base assigned.
			_idstudio=Locale.BUSINESSEXCEPTION_MSG_STUDIOSCONOSCIUTO;
			this._code=GENERIC_STUDIO_ERROR;
		}
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pMsg">Messaggio di errore</param>
		public StudioException(string pMsg): base(pMsg)
		{
			_idstudio=Locale.BUSINESSEXCEPTION_MSG_STUDIOSCONOSCIUTO;
			this._code=GENERIC_STUDIO_ERROR;
		}
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pCode">Codice di errore</param>
		/// <param name="pMsg">messaggio di errore</param>
		public StudioException(int pCode, string pMsg): base(pCode, pMsg)
		{
			// Keeps the caller's code and only fills in the default studio ID.
			_idstudio=Locale.BUSINESSEXCEPTION_MSG_STUDIOSCONOSCIUTO;
		}
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pMsg">Messaggio di errore</param>
		/// <param name="pExc">Eccezione originale</param>
		public StudioException(string pMsg, Exception pExc):base(pMsg, pExc)
		{}
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pCode">codice di errore</param>
		/// <param name="pMsg">Messaggio di errore</param>
		/// <param name="pExc">Eccezione originale</param>
		public StudioException(int pCode, string pMsg, Exception pExc):base(pCode, pMsg, pExc)
		{
			_idstudio=Locale.BUSINESSEXCEPTION_MSG_STUDIOSCONOSCIUTO;
		}
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pCode">codice di errore</param>
		/// <param name="pMsg">Messaggio di errore</param>
		public StudioException(int pCode, string pMsg, string pStudioID): base(pCode, pMsg)
		{
			// The only constructor that stores a studio ID supplied by the caller.
			_idstudio=pStudioID;
		}

		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="pInfo">Informazioni seriali</param>
		/// <param name="pContext">Contesto di serializzazione</param>
		public StudioException(SerializationInfo pInfo, StreamingContext pContext):base(pInfo,pContext)
		{
			// Restores _idstudio from pInfo, using the key held in
			// Locale.BUSINESSEXCEPTION_MSG_STUDIOID.
			_idstudio= pInfo.GetString(Locale.BUSINESSEXCEPTION_MSG_STUDIOID);
		}

		/// <summary>
		/// Metodo per la serializzazione
		/// </summary>
		/// <param name="pInfo">Objetc di informazioni seriali</param>
		/// <param name="pContext">Contesto di serializzazione</param>
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			base.GetObjectData(pInfo,pContext);
			// Base data is written first, then the studio ID is added under the name StudioID.
			pInfo.AddValue("StudioID", _idstudio);
		}

		/// <summary>
		/// Recupera is studio di destinazione del messaggio
		/// </summary>
		public string StudioID
		{
			get{return _idstudio;}
		}

	}
}
