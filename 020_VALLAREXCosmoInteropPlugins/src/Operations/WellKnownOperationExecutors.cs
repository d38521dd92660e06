namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    /// <summary>
    /// Subtype and name strings the core application matches on. Changing them breaks existing
    /// operations.
    /// </summary>
    public static class WellKnownOperationExecutors
    {
        /// <summary>
        /// Describes User Interface related Plugins
        /// </summary>
        public const string SUBTYPE_UICUSTOMERS = "UICustomers";

        /// <summary>
        /// This Operation Will be handled by the CoreApplication for Containing Customer Info and has a corresponding UI that will be serviced by the executor
        /// </summary>
        public const string SUBTYPE_UICUSTOMERS_NAME_CUSTOMERDETAILS = "CustomerDetails";
        /// <summary>
        /// This Operation Will be handled by the CoreApplication for Containing Customer Info Search Facility and has a corresponding UI that will be serviced by the executor
        /// </summary>
        public const string SUBTYPE_UICUSTOMERS_NAME_CUSTOMERSEARCH = "CustomerSearch";
        /// <summary>
        /// Valid for Calling the CustomerSearch Operator Executor, indicating which specific command has to be executed
        /// </summary>
        public const string SUBTYPE_UICUSTOMERS_NAME_CUSTOMERSEARCH_PARAM_COMMANDNAME = "commandname";
        /// <summary>
        /// Values accepted for the "commandname" parameter of CustomerSearch.
        /// </summary>
        public const string SUBTYPE_UICUSTOMERS_NAME_CUSTOMERSEARCH_PARAM_COMMANDNAME_VALUE_CLEAR= "clear";
        public const string SUBTYPE_UICUSTOMERS_NAME_CUSTOMERSEARCH_PARAM_COMMANDNAME_VALUE_RETURNCUSTOMERFILTER = "returncustomerfilter";

        /// <summary>
        /// Upper-case values, unlike the UICustomers ones.
        /// </summary>
        public const string SUBTYPE_SPLASHABOUTLOGIN = "SPLASHABOUTLOGIN";
        public const string SUBTYPE_SPLASHABOUTLOGIN_NAME_SPLASH = "SPLASH";
        public const string SUBTYPE_SPLASHABOUTLOGIN_NAME_ABOUT = "ABOUT";

        
    }
}
