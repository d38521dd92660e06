/*
 * Numeric result codes stored in RTError.errorCode. LayerXML.Navigate uses ecNoError and the -3001
 * to -3005 codes to report how far along the Product, Section, Key, Attribute path a lookup got.
 */
namespace VALLAREX.Configuration
{
	/// <summary>
	/// Summary description for ErrorCodes.
	/// </summary>
	public enum ErrorCodes
	{
        /// <summary>
        /// ecNoError is the only positive value; every failure code is negative.
        /// </summary>
        ecNoError                  =  1,
        ecDocumentEmpty            = -1000,
        ecNodeNotFound             = -1010,
        ecEndOfNodeReached         = -1020,        
        ecChildNodeNotFound        = -1030,
        ecNodeAttributeNotFound    = -1040,
        ecInsertNodeFailed         = -2000,
        ecNavigateGenericError     = -3000,
        ecProductNotFound          = -3001,
        ecSectionNotFound          = -3002,
        ecKeyNotFound              = -3003,
        ecAttributeNotFound        = -3004,
		ecAttributeValueNotFound   = -3005,
		ecRegistryKeyNotFound	   = -4000,
		ecUnknownError			   = -9999
	}
}
