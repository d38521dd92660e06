/*
 * Answers a yes/no update flag for each field key: an explicit SetValue wins, the code field is
 * otherwise false, and every other field falls back to the Default flag.
 */
namespace VALLAREX.Cosmo.Interop {

using System;
using System.Collections;

/// <summary>
/// Parametri di aggiornamento per l'inserimento, uno per ogni campo
/// </summary>
[Serializable]
public class MasterDataUpdateFieldParam : DataUpdateParam
{
    private bool _default;
    private Hashtable _settings = new Hashtable();
    private ArrayList _notDefaultField = new ArrayList();

    public MasterDataUpdateFieldParam()
    {
        // Every constructor runs through here, so CODE always ignores Default.
        _notDefaultField.Add(CODE);
    }

    public MasterDataUpdateFieldParam(bool pDefault) : this(pDefault, null) {}
    public MasterDataUpdateFieldParam(bool pDefault, DataUpdateParam pDataUpdateParam) : this()
    {
        _default = pDefault;
        // Copies UpdateType and Date from an existing parameter set; a null leaves them untouched.
        if (pDataUpdateParam != null)
        {
            UpdateType = pDataUpdateParam.UpdateType;
            Date = pDataUpdateParam.Date;
        }
    }

    public bool Default { get { return _default; } set { _default = value; } }
    /// <summary>
    /// Example: with Default true, GetValue(NAME) is true and GetValue(CODE) is false until
    /// SetValue(CODE, true). Keys compare case-sensitively, so callers should use the constants.
    /// </summary>
    public bool GetValue(String pKey)
    {
        if (_settings.ContainsKey(pKey))
            return (bool)_settings[pKey];
        else
        if (_notDefaultField.Contains(pKey))
            return false;
        else
        return _default;
    }
    public void SetValue(String pKey, bool pValue)   
    {
        // Remove then Add overwrites an earlier setting instead of throwing on a duplicate key.
        _settings.Remove(pKey);
        _settings.Add(pKey, pValue);
    }
    /// <summary>
    /// Field keys for GetValue and SetValue; BIRTHDATE, BIRTHPLACE and BIRTHCOUNTRY use mixed case.
    /// </summary>
    public const String CODE                    = "code";
    public const String DENOMINAZIONE           = "denominazione";
    public const String DENOMINAZIONE2          = "denominazione2";
    public const String SURNAME                 = "surname";
    public const String NAME                    = "name";
    public const String FISCALCODE              = "fiscalcode";
    public const String VAT                     = "vat";
    public const String EMAILADDRESS            = "emailaddress";
    public const String GENDER                  = "gender";
    public const String BIRTHDATE               = "birthDate";
    public const String BIRTHPLACE              = "birthPlace";
    public const String BIRTHCOUNTRY            = "birthCountry";
    public const String IDSTUDIO                = "idstudio";
    public const String SUBJECTTYPE             = "subjecttype";
    public const String STARTDATE               = "startdate";
    public const String ENDDATE                 = "enddate";
    public const String NATURAGIURIDICA         = "naturagiuridica";
    public const String SIGN                    = "sign";
    public const String APPELLATION             = "appellation";
    public const String CODICETITOLARE          = "codicetitolare";
    public const String NAZIONALITA             = "nazionalita";
    public const String LOCFRAZIONENASCITA      = "locfrazionenascita";
    public const String CITTADINANZA            = "cittadinanza";
    public const String RAGGRUPPAMENTO          = "raggruppamento";
    public const String ENTENONCOMMERCIALE      = "entenoncommerciale";
}
}
