/*
 * Studio-level preferences, feature switches and access flags for a billing plugin. Most members
 * are read-write booleans. A few are read-only and supplied by the implementation: Version,
 * Version_User, IntegrationsAvailable, DatesCheck, StudioSeraleDatesCheck and DSManagerAccess.
 * Access flags such as IdsrvAccess, BLFirmAccess, IneCreditAccess and AuthorizedUser sit beside
 * plain visibility switches such as DSManagerDisabled and BLDatesDisabled.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  public interface IStudioPreferencesAndCapabilities
  {
    /// <summary>
    /// Version is an integer, while Version_User is a separate string form.
    /// </summary>
    Int32 Version { get; }
    Boolean EnableBPointBilling { get; set; }

    /// <summary>
    /// Read-only, unlike the per-entity integrable flags that follow, which can be assigned.
    /// </summary>
    Boolean IntegrationsAvailable { get; }
    Boolean CanChangeIntegrationSystemState { get; set; }
    /// <summary>
    /// There is one integrable flag per entity kind: contract, practice, service code and movement.
    /// </summary>
    Boolean IsContractIntegrable { get; set; }
    Boolean IsPracticeIntegrable { get; set; }
    Boolean IsServiceCodeIntegrable { get; set; }
    Boolean IsMovementIntegrable { get; set; }
    Boolean EnableFixedCosts { get; set; }
    Boolean EnableRegimeFiscaliPratica { get; set; }

    /// <summary>
    /// Flag per capire se attivare la funzionalità di ereditarietà di un cliente 
    /// nelle liquidazioni parziali generate dalla pratica
    /// </summary>
    Boolean EnableClientProfileInheritance { get; set; }
    /// <summary>
    /// Enables the task, task agreement, product type and time-charge price levels one by one.
    /// </summary>
    Boolean EnableAppropriateInvoiceRate { get; set; }
    Boolean EnableTaskLevel { get; set; }
    Boolean EnableTaskAgreementLevel { get; set; }
    Boolean EnableProductTypeLevel { get; set; }
    Boolean EnableTimeChargePriceLevel { get; set; }
    Boolean EnableSevice30_13 { get; set; }
    Boolean EnableCliente30_13 { get; set; }
    Boolean EnableProposeDistributioToActivies { get; set; }
    Boolean EnableProposeDistributioToTimesheet { get; set; }
    Boolean EnablePracticeManualRowInsert { get; set; }
    Boolean EnableAutoAssignPaymentMethod { get; set; }
    Boolean EnableBillWarningAsError { get; set; }
    Boolean  EnableReBillingMode { get; set; }
    Boolean EnableTimeSheetDiscount { get; set; }
    string Version_User { get; }
    Boolean ExportIVAName { get; set; }
    Boolean CostSharing { get; set; }
    Boolean descrizionEstesaPrstAnag { get; set; }

    /// <summary>
    /// [ALIAS CSE 231] 13/07/2007 Indico alla funzioni di import e di aggiorn di scambio dati se considerare nel filtro del periodo i mov non fatt o tutti
    /// </summary>
    Boolean AttivaNuovoFilSupPerScambioDati { get; set; }

    /// <summary>
    /// Necessaria per la definizione attiva / non attiva dello stato relativo al supporto all'impossibilità di estrarre comunque movimenti privi di svolgimento a fronte della impossibilità
    /// di modifca dei parametri di data contabile corrispondente alla chiusura della pratica 
    /// </summary>
    Boolean SupportoAllaConclusioneDellaPratica { get; set; }
    
    Boolean OldAppCompatibility { get; set; }
    /// <summary>
    /// Nullable, so a studio can have no date set here.
    /// </summary>
    DateTime? DataLimiteUsoAdempimenti { get; set; }

    // DATE.06 verifica le date di riferimento per l'usabilità dell'applicativo
    DatesCheckStatus DatesCheck { get; }

    //indica se lo studio di riferimento sia di tipo serale. Quindi le date limite devono scattare a mezzanotte dell'ultimo giorno 
    bool StudioSeraleDatesCheck { get; }

    bool IdsrvAccess { get; set; }
    /// <summary>
    /// Specifica se l'utente logato ha riconosciuti i permessi per l'accesso alla funzione di
    /// gestione ed inizializzazione degli aggiornamenti
    /// </summary>
    bool DSManagerAccess { get; }
    /// <summary>
    /// Specifica se l'utente logato ha i permessi per effetturare la manutenzione delle
    /// anagrafiche dello studio all'interno di BL Firm
    /// </summary>
    bool BLFirmAccess { get; set; }
    /// <summary>
    /// Gestione della visibilità dei controlli di DS amanger
    /// </summary>
    bool DSManagerDisabled { get; set; }
    /// <summary>
    /// Sending, refreshing, receiving and creating the FAU each have their own enable flag, so they
    /// can be switched independently.
    /// </summary>
    bool SendDataLaunchBatchEnabled { get; set; }
    bool SendDataRefreshEnabled { get; set; }
    bool ReceiveDataLaunchBatchEnabled { get; set; }
    bool CreateFauEnabled { get; set; }    

    /// <summary>
    /// Switch for the billing report feature, whose extraction goes through IBillingReport.
    /// </summary>
    bool BillingReport { get; set; }
   
    /// <summary>
    /// Visibilità sezione  BL-Date.
    /// Come il DSManagerDisabled non è un permesso protetto
    /// Ammette la visibilità e l'enabled combinata a seconda del livello di permessi
    /// </summary>
    Boolean BLDatesDisabled { get; set; }
    /// <summary>
    /// ispeziona se nell'esecuzione corrente sia gia in corso l'esecuzione
    /// di una invocazione di import - in tal caso l'azione appena richiesta fallisce
    /// </summary>
    bool CurrentAppInstanceBusy { get; set; }
    /// <summary>
    /// Segnalazione dell'esecuzione di una integrazione
    /// in un altra sessione
    /// </summary>
    bool IneCreditAccess { get; set; }
    /// <summary>
    /// Read-only access is a separate flag from IneCreditAccess, so an implementation can grant
    /// either one alone.
    /// </summary>
    bool IneCreditReadOnlyAccess { get; set; }
    bool TaxRefundAccess { get; set; }
    bool StudioDashBoardAccess { get; set; }
    bool AuthorizedUser { get; set; }
    //di default attivata true
    bool BPointAuthorizedUserAccess { get; set; }

    bool DurataImpegniChanged { get; set; }
    bool ResetTimesheetNonFatturabileFatturati { get; set; }
}
}
