/*
 * Storm operations returning StormResult; without ServiceContract, WCF does not expose this
 * interface.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IWebStormServices
    {

        void ModuleEnabled(bool StormStudio, bool StormPaghe);

        StormResult GetAnagraficheStorm(string sede);

        StormResult GetCatalogo();

        StormResult GetInfoDic(QryStorm qryS);

        StormResult ArchDocument(CStorm InfoStorm);

        StormResult StorDocument(CStorm InfoStorm);

        StormResult PubDocument(CStorm InfoStorm);

        StormResult ReadDataDocument(CStorm InfoStorm);
        StormResult DeleteDocument(CStorm InfoStorm);
    }
}
