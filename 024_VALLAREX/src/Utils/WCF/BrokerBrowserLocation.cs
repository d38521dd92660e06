/*
 * Chooses test or production location; Test is zero and so the default.
 */
namespace VALLAREX.Utils.WCF
{
    public enum BrokerBrowserLocation
    {
        Test,
        Production
    }
}
