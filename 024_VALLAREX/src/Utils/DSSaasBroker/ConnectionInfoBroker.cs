namespace VALLAREX.Utils.DSSaasBroker {
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of the broker's ConnectionInfoBroker.asmx (same form as DSConfBrowser.DSConfigBrowser).
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ConnectionInfoBrokerSoap", Namespace="http://tempuri.org/")]
    public class ConnectionInfoBroker : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public ConnectionInfoBroker() {
            this.Url = global::VALLAREX.Utils.Properties.Settings.Default.vallarex_utils_DSSaasBroker_ConnectionInfoBroker;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConnectionInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConnectionInfo(string pIn) {
            object[] results = this.Invoke("GetConnectionInfo", new object[] {
                        pIn});
            return ((string)(results[0]));
        }
    }

    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetConnectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetConnectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
