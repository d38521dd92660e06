// Client proxy of the ConsoleWS SOAP service, written from its callers (ManagerService, ManagerFAX,
// ManagerPosta): the two operations they call and the data types they fill, document/literal in the
// namespace of status.cs. The stand-in stubs/ConsoleWS answers the same contract.
namespace WSConsole.ConsoleWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [WebServiceBinding(Name = "ConsoleWSBinding", Namespace = "http://www.vendor.example/2007/10/console")]
    public class ConsoleWS : SoapHttpClientProtocol {

        public ConsoleWS() {
            this.Url = global::WSConsole.Properties.Settings.Default.WSConsole_ConsoleWS_ConsoleWS;
        }

        [SoapDocumentMethod("", RequestNamespace = "http://www.vendor.example/2007/10/console", ResponseNamespace = "http://www.vendor.example/2007/10/console", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string requestTransaction(credential credential) {
            object[] results = this.Invoke("requestTransaction", new object[] { credential });
            return (string)results[0];
        }

        [SoapDocumentMethod("", RequestNamespace = "http://www.vendor.example/2007/10/console", ResponseNamespace = "http://www.vendor.example/2007/10/console", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void sendMessage(credential credential, wkMessage message) {
            this.Invoke("sendMessage", new object[] { credential, message });
        }
    }

    [XmlType(Namespace = "http://www.vendor.example/2007/10/console")]
    public class credential {
        public string coupon;
        public string securityCode;
    }

    [XmlType(Namespace = "http://www.vendor.example/2007/10/console")]
    public class contact {
        public string title;
        public string firstName;
        public string lastName;
        public string company;
        public string addressType;
        public string street;
        public string addressNumber;
        public string addressDetails;
        public string city;
        public string stateOrProvince;
        public string countryOrRegion;
        public string zipOrPostalCode;
        public string postalBox;
        public string phone;
        public string fax;
        public string mobile;
        public string email;
    }

    [XmlType(Namespace = "http://www.vendor.example/2007/10/console")]
    public class wkMessage {
        [XmlElement(DataType = "base64Binary")]
        public byte[] body;
        public bool bodyDelete;
        public string bodyName;
        public string bodyType;
        public string type;
        public string uuId;
        public string login;
        public string swLicense;
        public string swName;
        public string subject;
        public bool createFaxCover;
        public contact from;
        [XmlElement("to")]
        public contact[] to;
        public System.DateTime sendAfter;
        [XmlIgnore]
        public bool sendAfterSpecified;
    }

    // Arguments of the asynchronous completion delegates in Reference.cs.
    public class checkDeliveryStatusCompletedEventArgs : AsyncCompletedEventArgs {
        internal checkDeliveryStatusCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class requestTransactionCompletedEventArgs : AsyncCompletedEventArgs {
        internal requestTransactionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class getCouponStatementsCompletedEventArgs : AsyncCompletedEventArgs {
        internal getCouponStatementsCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class importAddressBookCompletedEventArgs : AsyncCompletedEventArgs {
        internal importAddressBookCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class removeAddressBookContactsCompletedEventArgs : AsyncCompletedEventArgs {
        internal removeAddressBookContactsCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class checkMultiDeliveryStatusCompletedEventArgs : AsyncCompletedEventArgs {
        internal checkMultiDeliveryStatusCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
