using System;

namespace VALLAREX.Cosmo.Interop
{
    // Data objects named by the service contracts of this assembly and declared nowhere else.
    // The server that fills them is not part of the suite, so they carry only the members that
    // the suite's own code reads or writes.

    #region IEventServices

    [Serializable]
    public class ClientAccount
    {
    }

    [Serializable]
    public class LoginResponse
    {
    }

    [Serializable]
    public class KeepAliveResponse
    {
    }

    [Serializable]
    public class EventServicesMessage
    {
    }

    #endregion

    #region IPostgreSQLServices

    /// <summary>
    /// Vacuum request: the mode, whether to reindex too, and the command timeout.
    /// </summary>
    [Serializable]
    public class VacuumRequest
    {
        public VacuumMode VacuumMode = VacuumMode.None;
        public bool ReIndex = false;
        public int TimeoutInSeconds = 0;
    }

    [Serializable]
    public class DoMigrateRequest
    {
    }

    [Serializable]
    public class DoMigrateResponse
    {
    }

    [Serializable]
    public class ScheduleSettings
    {
    }

    #endregion

    #region IClientServices

    [Serializable]
    public class HomePageResult
    {
    }

    [Serializable]
    public class DocumentQry
    {
    }

    [Serializable]
    public class SkinQry
    {
    }

    [Serializable]
    public class SkinGetResult
    {
    }

    [Serializable]
    public class ProgressExecutionStatus
    {
    }

    #endregion

    #region IPrivacyServices

    [Serializable]
    public class LoadOrganigrammaPrivacyRequest
    {
    }

    [Serializable]
    public class LoadOrganigrammaPrivacyResponse
    {
    }

    [Serializable]
    public class PersistOrganigrammaPrivacyRequest
    {
    }

    #endregion

    #region IWebServices

    [Serializable]
    public class GetBDLinkResponse
    {
    }

    [Serializable]
    public class GetGuidaOperativaResponse
    {
    }

    [Serializable]
    public class SMSDestinationInfoOptions
    {
    }

    [Serializable]
    public class FaxDestinationInfoOptions
    {
    }

    [Serializable]
    public class MailDestinationInfoOptions
    {
    }

    [Serializable]
    public class CommManagerFAXMessage
    {
    }

    /// <summary>
    /// Recipient of a mail message; CommManagerMailMessage.Validate checks these names.
    /// </summary>
    [Serializable]
    public class ReceiverInfo
    {
        public String FirstName = String.Empty;
        public String LastName = String.Empty;
        public String Company = String.Empty;
    }

    /// <summary>
    /// One recipient of an SMS message (an item of CommManagerSMSMessage.SMSDestinationInfo).
    /// </summary>
    [Serializable]
    public class SMSDestinationInfo
    {
        public SMSAddressInfo SMSAddressInfo = new SMSAddressInfo();
    }

    [Serializable]
    public class SMSAddressInfo
    {
        public String SMSNumber = String.Empty;
    }

    #endregion

    #region IAssistwente2

    [Serializable]
    public class Assistente2URLRequest
    {
    }

    [Serializable]
    public class Assistente2URLResponse
    {
    }

    #endregion

    #region ARK

    /// <summary>
    /// Response of the document archive service; DocumentResultWS extends it.
    /// </summary>
    [System.SerializableAttribute()]
    public class ARKRispostaWS
    {
    }

    [System.SerializableAttribute()]
    public class ClassificazioneDocumento
    {
    }

    #endregion
}
