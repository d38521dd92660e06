/*
 * Contract for a plugin that returns practice templates information.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider
{
    public interface IPracticeTemplatesInfoProvider
    {
        PracticeTemplatesInfo GetPracticeTemplatesInfo();
    }
}
