/*
 * Declares modLocalization, an internal class with no members.
 */
namespace VALLAREX.StartDSNet
{
    internal class modLocalization
    {
    }
}
