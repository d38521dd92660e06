/*
 * Numeric codes for data-access errors; an unhandled stack type raises CONFIGURATION_ERROR.
 */
namespace VALLAREX.DataAccess.Core
{
    public enum SmartExceptionCodes
    {
        GENERIC_DATA_ERROR = 11000,
        CONFIGURATION_ERROR = 11001,
        PK_VIOLATION = 11010,
        FK_VIOLATION = 547,
        DATA_TOOLONG = 12345,
        CMDTIMEOUT = 57014,
    }
}
