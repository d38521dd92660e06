using System;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Interfaccia principale per i plugin di fatturazione
  /// </summary>
  public interface IBPointDataManager :
      IBillingApplicationIO
    , IStudioPreferencesAndCapabilities
    , IGlobalPreferencesAndCapabilities
    , IBillingReport
    , ICustomerDataSheet
    , IInfo
  {

    /// <summary>
    /// se il plugin mappa una versione di applicativo multiversione 
    /// restituisce la versione di applicativo a cui il plugin è associato
    /// Altrimenti una versione di default
    /// </summary>
    /// <returns></returns>
    Version GetPluggedProductVersion();
  }
}
