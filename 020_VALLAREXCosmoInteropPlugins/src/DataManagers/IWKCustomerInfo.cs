using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManagers
{
    public enum WKContactType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a valid contact type.
        /// </summary>
        LegalRegisteredHeadquartersOrMainAddress = 1,    //Sede legale, sede principale per aziende
        FiscalAddress,                                   //Sede fiscale
        OperationalHeadquartersOrAdditionalAddress,      //Sede Operativa o Distaccamento per aziende
        All
    }

    /// <summary>
    /// All = 3 equals PhysicalPerson|LegalPerson in value, but this enum is not marked as Flags.
    /// </summary>
    public enum WKCustomerType
    {
        Unknown = 0,
        PhysicalPerson = 1,
        LegalPerson = 2,
        All = 3,
    }

    /// <summary>
    /// Reads customers and their contacts through query objects. An empty list means no match.
    /// </summary>
    public interface IWKCustomerInfo
    {
        IList<WKCustomer> GetCustomers(WKCustomerQuery customerQuery);
        IList<WKContact> GetCustomerContacts(WKCustomerContactsQuery customerContactsQuery);
    }
}
