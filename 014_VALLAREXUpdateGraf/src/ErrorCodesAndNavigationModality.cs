/*
 * Numeric result codes stored in RTError.errorCode, where success is 1 and every failure is
 * negative, plus the read or write mode that LayerXML.Navigate receives as an int.
 */
namespace VALLAREX.UpdateGraf
{ 
    public enum ErrorCodes
    {
        ecNoError = 1,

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

    public enum NavigationModality
    {
        nmRead = 1,
        nmWrite = 2
    }

}
