/*
 * Enumerates the two broker browser locations: test is zero and production is one.
 */
namespace VALLAREX.StartDSNet
{
    internal enum BrokerBrowserLocationStartDS
    {
        Test = 0,
        Production = 1,
    }
}
