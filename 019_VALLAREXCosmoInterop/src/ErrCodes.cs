/*
 * Central table of numeric result codes and message templates shared across the interop layer.
 * Codes are grouped by range: 0 is success; -1 and -1001 to -1003 are generic; -15xx and -16xx
 * cover required data and practice changes; -3xxx covers date checks, -4xxx billing, -5xxx
 * integration, -6xxx import, -8xxx template trees and -9xxx common data. Many codes have a
 * companion _DESC string, and those containing {0} or {1} are composite format strings for
 * string.Format. Being const, the values are copied into referencing assemblies at compile time,
 * so changing one requires rebuilding every caller.
 */
using System;
namespace VALLAREX.Cosmo.Interop
{
  public static class ErrCodes
  {
    /// <summary>
    /// Zero is the only success value; every other code here is nonzero.
    /// </summary>
    public const Int32 SUCCESS = 0;
    public const Int32 ERR_GENERIC = -1;
    public const Int32 ERR_GENERIC_FUNCTION_NOT_IMPLEMENTED = -1001;
    public const Int32 ERR_GENERIC_NOTENOUGHPARAMETERSSUPPLIED = -1002;
    public const Int32 ERR_GENERIC_FILENOTFOUND = -1003;

    //dati obbligatori
    public const Int32 ERR_CUSTOMER_NOTDEFINED_FOR_II = -1501;

    //master data bill
    public const Int32 ERR_PRACTICE_CHANGE_II_ERROR = -1601;
    /// <summary>
    /// Reasons an invoice issuer change on a practice can fail: a generic error, a different price
    /// list, or a rate movement already exported to billing.
    /// </summary>
    public const Int32 ERR_PRACTICE_CHANGE_II_PRICELISTDIFFERENT = -1602;
    public const Int32 ERR_PRACTICE_CHANGE_II_MOVRATEEXPORTEDTOBILLING = -1603;
    // Template
    public const Int32 ERR_TEMPLATETREE_THEME_ALREADY_PRESENT = -8001;
    /// <summary>
    /// Template tree conflicts: a duplicate theme, subject, template or template name, or a
    /// reference task found either zero times or more than once.
    /// </summary>
    public const Int32 ERR_TEMPLATETREE_SUBJECT_ALREADY_PRESENT = -8002;
    public const Int32 ERR_TEMPLATETREE_TEMPLATEPRESENTMORETHANONCE = -8003;
    public const Int32 ERR_TEMPLATETREE_REFERENCE_TASK_NOT_FOUND = -8004;
    public const Int32 ERR_TEMPLATETREE_REFERENCE_TASK_FOUND_MORE = -8005;
    public const Int32 ERR_TEMPLATETREE_TEMPLATENAME_ALREADY_PRESENT = -8006;
    // COMMON DATA
    public const Int32 ERR_COMMONDATA_INVOICEISSUERALREADYDEFINED = -9001;
    /// <summary>
    /// Lookups by code distinguish not found (-9002) from found more than once (-9009), so callers
    /// can tell an empty match from an ambiguous one.
    /// </summary>
    public const Int32 ERR_DATAMANAGER_IDNOTFOUND = -9002;
    /// <summary>
    /// Takes the code as {0}; the EX form adds a second argument {1} on a new line after a carriage
    /// return and line feed.
    /// </summary>
    public const String ERR_DATAMANAGER_IDNOTFOUND_DESC = "Anag: id not found for code: {0}";
    public const String ERR_DATAMANAGER_IDNOTFOUND_DESCEX = "Anag: id not found for code: {0} \r\n {1}";
    public const Int32 ERR_DATAMANAGER_MASTERDATANOTFOUND = -9003;
    public const String ERR_DATAMANAGER_MASTERDATANOTFOUND_DESC = "Master data not found: {0}";
    public const Int32 ERR_DATAMANAGER_MASTERDATAALREADYPRESENT = -9004;
    public const Int32 ERR_DATAMANAGER_ADDRESSNOTFOUND = -9005;
    public const String ERR_DATAMANAGER_ADDRESSNOTFOUND_DESC = "Address data not found: {0}";
    /// <summary>
    /// Update rejections distinguish an invalid state, an invalid action and an invalid date.
    /// </summary>
    public const Int32 ERR_COMMONDATA_UPDATEFACT_INVALIDSTATE = -9006;
    public const Int32 ERR_COMMONDATA_UPDATEFACT_INVALIDACTION = -9007;
    public const Int32 ERR_COMMONDATA_UPDATEFACT_INVALIDDATE = -9008;
    public const Int32 ERR_DATAMANAGER_IDFOUNDMORE = -9009;
    /// <summary>
    /// Same layout as the not-found pair: {0} is the code, and the EX form appends {1} after a line
    /// break.
    /// </summary>
    public const String ERR_DATAMANAGER_IDFOUNDMORE_DESC = "Anag: id found more than 1 for code: {0}";
    public const String ERR_DATAMANAGER_IDFOUNDMORE_DESCEX = "Anag: id found more than 1 for code: {0} \r\n {1}";
    
    //Data Anag
    public const int ERR_DATAMANAGER_CUSTOMERALREADYDEFINEDDIFFERENTCODE = 7001;   
    /// <summary>
    /// Values in this group are positive, while the COBOL group below uses -7004 to -7006 for the
    /// same three conditions.
    /// </summary>
    public const int ERR_DATAMANAGER_CODERALREADYDEFINED = 7002;
    public const int ERR_DATAMANAGER_CUSTOMERALREADYDEFINEDSAMECODE = 7003;   
    
    // COBOL 
    public const int ERR_COBOL_DATAMANAGER_CUSTOMERALREADYDEFINEDDIFFERENTCODE = -7004;
    public const int ERR_COBOL_DATAMANAGER_CODERALREADYDEFINED = -7005;
    public const int ERR_COBOL_DATAMANAGER_CUSTOMERALREADYDEFINEDSAMECODE = -7006;    

    // Integrazione
    public const Int32 ERR_INTEGRATION_MASTERDATA_NOTFOUND = -5001;
    public const Int32 ERR_INTEGRATION_INVOICEISSUER_NOTFOUND = -5002;
    public const Int32 ERR_INTEGRATION_FUNCIONNOTAVAILABLE = -5003;
    // Billing
    public const Int32 ERR_BILLING_SERVICECODENOTFOUND = -4001;
    /// <summary>
    /// These messages have no placeholders and are used as they are.
    /// </summary>
    public const String ERR_BILLING_SERVICECODENOTFOUND_DESC = "Service code not found";
    public const Int32 ERR_BILLING_SERVICECODENOTFOUND_DESTINATION = -4002;
    public const String ERR_BILLING_SERVICECODENOTFOUND_DESTINATION_DESC = "Service code not found for movement transfer destination";
    public const Int32 ERR_BILLING_UNSUPPORTEDINTEGRATION = -4003;

    public const Int32 ERR_BILLING_DESCRIPTIVEDRAFTROWWITHOUTREFERENCE = -4004;
    public const String ERR_BILLING_DESCRIPTIVEDRAFTROWWITHOUTREFERENCE_DESC = "Descriptive draft row without reference";

    public const Int32 ERR_BILLING_MOVEMENTINTOMORETHANONEDRAFT = -4005;
    public const String ERR_BILLING_MOVEMENTINTOMORETHANONEDRAFT_DESC = "Movement included into more than one draft";

    public const Int32 ERR_BILLING_DRAFTCOMPLETECREATION_LOCKED = -4006;
    /// <summary>
    /// This description is the constant's own name rather than a sentence.
    /// </summary>
    public const String ERR_BILLING_DRAFTCOMPLETECREATION_LOCKED_DESC = "DRAFTCOMPLETECREATION_LOCKED";

    //Import
    public const Int32 ERR_IMPORT_OPERATIONNOTUPDATED_USEDINWKTEMPLATE = -6001; //Operazione non manomettibile
    /// <summary>
    /// {0} is the operation being imported.
    /// </summary>
    public const String ERR_IMPORT_OPERATIONNOTUPDATED_USEDINWKTEMPLATE_DESC = "Operation {0} not updated. It is used in wk templates";

    public const int ERR_IMPORT_INVALIDPRODUCT = -6002; //Prodotti non validi
    /// <summary>
    /// {0} receives the product behavior and {1} the products being imported.
    /// </summary>
    public const string ERR_IMPORT_INVALIDPRODUCT_DESC = "Product beahvior: {0} - Import for products: {1} ";

    public const Int32 ERR_IMPORT_THEMENOTUPDATED_WKTHEME = -6003; //Tematica non manomettibile
    public const String ERR_IMPORT_THEMENOTUPDATED_WKTHEME_DESC = "Theme {0} not updated. It is a wk theme";

    public const Int32 ERR_IMPORT_SUBJECTNOTUPDATED_WKSUBJECT = -6004; //Adempimento non manomettibile
    public const String ERR_IMPORT_SUBJECTNOTUPDATED_WKSUBJECT_DESC = "Subject {0} not updated. It is a wk subject";

    public const Int32 ERR_IMPORT_TREEFORTEMPLATE_NOTDEFINED = -6005; //Modello non manomettibile
    public const Int32 ERR_IMPORT_FILENOTFOUND = -6006; //File di alimentazione mancante
    /// <summary>
    /// {0} receives the name of the missing file.
    /// </summary>
    public const String ERR_IMPORT_FILENOTFOUND_DESC = "File not found: {0}";

    public const Int32 ERR_IMPORT_NEWVERSION_STARTDATE_NOTSUPPLIED = -6007; //Data decorrenza non indicata
    public const String ERR_IMPORT_NEWVERSION_STARTDATE_NOTSUPPLIED_DESC = "Start date not supplied";
    public const Int32 ERR_IMPORT_TEMPLATE_TRY_TO_UPDATE_NOT_IN_TEST = -6007; // si cerca di aggiornare un wktemplate instance che non è di tester

    /// <summary>
    /// se concatenato ad un intero che indica la lista degli elementi che violano la data di usabilità
    /// descrive il problema di sforamento
    /// </summary>
    public const Int32 ERR_DATE_CHECK_CONTRACT = -3001;
    public const Int32 ERR_DATE_CHECK_PRACTICE = -3002;
    public const Int32 ERR_DATE_CHECK_MOV = -3003;
  }
}
