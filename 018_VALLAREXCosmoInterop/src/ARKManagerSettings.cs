/*
 * Holds the ARK connection settings as public fields: three URLs, a client timeout, a chunk size,
 * two switches, admin credentials, and the studio, site and operator strings. ToString gives a
 * one-line summary.
 */
namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKManagerSettings
    {
        public const string DEFAULT_ClientExecutionTimeoutInSeconds = "30";
        public const string DEFAULT_ChunksizeInKBytes = "100";

        public string ServiceUrl = "";

        public string ManagementServiceUrl = "";

        public string UISiteUrl = "";

        /// <summary>
        /// The defaults are kept as string constants and parsed when the object is constructed,
        /// giving 30 seconds and 100 KB.
        /// </summary>
        public int ClientExecutionTimeoutInSeconds = int.Parse(DEFAULT_ClientExecutionTimeoutInSeconds);

        public int ChunksizeInKBytes = int.Parse(DEFAULT_ChunksizeInKBytes);

        public bool Active;

        public bool ActAsStorageEngine;

        public string AdminUser = string.Empty;

        public string AdminPWD = string.Empty;

        public string StudioARK = string.Empty;

        public string SedeARK = string.Empty;

        public string CurrentARKOperator = string.Empty;

        public override string ToString()
        {
            // Lists only the URLs, the timeout, the chunk size and the two flags; the admin,
            // studio, site and operator fields are not printed.
            return $"ServiceUrl={ServiceUrl}"
                 + $" ManagementServiceUrl={ManagementServiceUrl}"
                 + $" UISiteUrl={UISiteUrl}"
                 + $" ClientExecutionTimeoutInSeconds={ClientExecutionTimeoutInSeconds}"
                 + $" ChunksizeInKBytes={ChunksizeInKBytes}"
                 + $" Active={Active}"
                 + $" ActAsStorageEngine={ActAsStorageEngine}";
        }
    }
}
