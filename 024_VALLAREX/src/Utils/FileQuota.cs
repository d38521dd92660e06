/*
 * Holds a quota, a running total and a file-name prefix.
 */
namespace VALLAREX.Utils
{
    public class FileQuota
    {
        public long Quota = 0;
        internal long CurrentCumulatingSize = 0;

        public string FileStartsWith = "";
    }
}
