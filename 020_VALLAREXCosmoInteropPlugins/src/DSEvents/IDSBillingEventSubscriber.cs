using System.Data;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.DSEvents
{
    /// <summary>
    /// Receives billing data to transfer and returns an untyped result.
    /// </summary>
    public interface IDSBillingEventSubscriber
    {
        LayerType LayerType { get; set; }

        //Gestisce un DataSet al fine di controllarne/trasformarne/internetetarne i dati
        object TrasferData(DSBillingData dsData);

    }
}
