/*
 * Enumerates the two client component download kinds, numbered zero and one.
 */
namespace VALLAREX.Cosmo.VALLAREXRun
{
    internal enum ClientComponentsDownLoadType
    {
        DS = 0,
        JALDAREL = 1,
    }
}
