/*
 * Result codes for data-set validation, running from OK (0) through ValNotEditable (23). The four
 * aliases at the end reuse existing numbers, so ValColExceededMaxLength equals ValColTooLongValue
 * and both cast to 3. Enum.ToString on a shared value may print either name, so compare values
 * rather than names.
 */
namespace VALLAREX.DataAccess.Interop.SmartDataSet
{
    public enum SmartDSErrorCodes
    {
        OK = 0,
        ValColNullValue = 1,
        ValColNotAllowedValue = 2,
        ValColTooLongValue = 3,
        ValColTooShortValue = 4,
        ValColExpressionCheck = 5,
        ValColRegularExpression = 6,
        ValColRuleAssembly = 7,
        ValDSRuleAssembly = 8,
        ValSetRuleAssembly = 9,
        ValSetMinMax = 10,
        ValTableRuleAssembly = 11,
        ValTableMinMax = 12,
        ValRowRuleAssembly = 13,
        ValRowExpressionCheck = 14,
        ValUnkwown = 15,
        ValCustom = 16,
        HasErrorsInDS = 17,
        ErrorList = 18,
        SmartPaging = 19,
        InvalidSQLInput = 20,
        InvalidInstance = 21,
        Internal = 22,
        ValNotEditable = 23,
        // Other names used by the column handlers.
        ValColExceededMaxLength = ValColTooLongValue,
        ValColExceededMinLength = ValColTooShortValue,
        ValColExpressionNotAllowed = ValColNotAllowedValue,
        ValColNotAllowedValueByRegEx = ValColRegularExpression,
    }
}
