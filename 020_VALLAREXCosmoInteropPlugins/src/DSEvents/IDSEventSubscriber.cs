/*
 * Subscriber contract for one layer that is told of data changes and asked to check data,
 * returning an untyped result. DataTypeEnum names check, import and export, with 0 as undefined.
 */
using System.Data;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;

namespace VALLAREX.Cosmo.Interop.Plugins.DSEvents
{
    public enum DataTypeEnum
    {
        undefined = 0,
        check = 1,
        import = 2,
        export = 3,
    }

    public interface IDSEventSubscriber
    {
        LayerType LayerType { get; set; }
        void DataChanged(DSData dSData);

        //Gestisce un DataSet al fine di controllarne/trasformarne/internetetarne i dati
        object DataCheck(DSData dSData);
    }
}
