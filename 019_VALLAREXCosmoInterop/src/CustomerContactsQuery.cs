using System;
using System.Collections;
using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Serializable class for http requests.
    /// </summary>
    [Serializable]
    public class CustomerContactsQuery : AddressQry
    {
        /// We use a std hashtable because it can cross remoting boundary
        /// 
        public Hashtable ExtendedInfo = new Hashtable();


        private string _idstudio;
        // Optional
        // Condition on the owner of work
        public string IDStudio
        {
            get
            {
                return _idstudio;
            }
            set
            {
                _idstudio = value;
            }
        }

        private string _operatorcode;
        // Optional
        // condition on the operator that will use the object
        public string OperatorCode
        {
            get
            {
                return _operatorcode;
            }
            set
            {
                _operatorcode = value;
            }
        }

        // Optional
        // Type of culture used in this request
        private string _uiculture;
        public string UICulture
        {
            get
            {
                return _uiculture;
            }
            set
            {
                _uiculture = value;
            }
        }

        // Optional
        // Id of the operator
        private int _userid;
        public int UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }

        private string _custId;
        /// <summary>
        /// GET/SET of the customer code
        /// </summary>
        public string CustId
        {
            get
            {
                return _custId;
            }

            set
            {
                _custId = value;
            }
        }

        private string _custAnagType;
        /// <summary>
        /// GET/SET of the customer master data type
        /// </summary>
        public string CustAnagType
        {
            get
            {
                return _custAnagType;
            }
            set
            {
                _custAnagType = value;
            }
        }


        // Type of address needed
        /// <summary>
        /// Inherit from AddressQry
        /// </summary>
        public ContactType ContactType
        {
            get
            {
                return base.AddressType;
            }
            set
            {
                base.AddressType=value;
            }
        }

        // mapping with the data manager address type
        private static WKContactType pfMapContactTypeEnumFromIntToWK (ContactType pContactType)
        {
            switch (pContactType)
                {
                    case ContactType.All:
                        return WKContactType.All;
                    case ContactType.FiscalAddress:
                        return WKContactType.FiscalAddress;
                    case ContactType.LegalRegisteredHeadquartersOrMainAddress:
                        return WKContactType.LegalRegisteredHeadquartersOrMainAddress;
                    case ContactType.OperationalHeadquartersOrAdditionalAddress:
                        return WKContactType.OperationalHeadquartersOrAdditionalAddress;
                    default:
                        throw new Exception("Don't know how to map " + pContactType.ToString());
                }
        }
        /// <summary>
        /// build the object that is used to query
        /// </summary>
        /// <returns></returns>
        public WKCustomerContactsQuery ToWKCustomerContactsQuery()
        {
            WKCustomerContactsQuery lRes = new WKCustomerContactsQuery();
            lRes.ContactType = pfMapContactTypeEnumFromIntToWK(this.ContactType);
            lRes.CustomerID = this.CustId;
            foreach (string k in this.ExtendedInfo.Keys)
            {
                lRes.ExtendedInfo.Add(k, this.ExtendedInfo[k]);
            }
            lRes.IDStudio = this.IDStudio;
            lRes.UserID = this.UserID;
            lRes.UICulture = this.UICulture;
            return lRes;
        }

    }

}
