/*
 * Return codes: OK is 0, failures run from 1 to 10, and GenericError is -1, outside that range.
 */
namespace VALLAREX.Cosmo.Interop
{
    public enum MakeConvReturnCode
    {
        OK = 0,
        CouldNotCopyFiles = 1,
        DBLoginFailed = 2,
        NoAdmin = 3,
        ErrGettingBPointPath = 4,
        ErrGettingCosmoPath = 5,
        ErrConnectDB = 6,
        ErrorCreateDB = 7,
        DbLocked = 8,
        ErrorCreateDBEntities = 9,
        DBVERSIONERROR = 10,
        GenericError = -1
    }
}
