/*
 * Result codes for the configuration code: success is 1, and each failure is a negative value
 * grouped by area: -1000 to -1040 for document and node lookups, -2000 for insertion, -3000 to
 * -3005 for navigation, -4000 for the registry and -9999 otherwise.
 */
using System.Configuration;
using VALLAREX.Configuration;

namespace VALLAREX.Configuration
{
    public enum ErrorCodes
    {
        //Errori Non negativi rappresentano un successo !
        ecNoError = 1,
        //Altri errori
        ecDocumentEmpty = -1000,
        ecNodeNotFound = -1010,
        ecEndOfNodeReached = -1020,
        ecChildNodeNotFound = -1030,
        ecNodeAttributeNotFound = -1040,
        ecInsertNodeFailed = -2000,
        ecNavigateGenericError = -3000,
        ecProductNotFound = -3001,
        ecSectionNotFound = -3002,
        ecKeyNotFound = -3003,
        ecAttributeNotFound = -3004,
        ecAttributeValueNotFound = -3005,
        ecRegistryKeyNotFound = -4000,
        ecUnknownError = -9999
    }
}
