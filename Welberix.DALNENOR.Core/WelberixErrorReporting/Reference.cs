//------------------------------------------------------------------------------
// Web service client for the error-report service (SOAP 1.1, document/literal), in the form
// wsdl.exe generates. The URL comes from the application setting
// Welberix_DALNENOR_Core_WelberixCom_ErrorReporting.
//------------------------------------------------------------------------------

namespace Welberix.DALNENOR.Core.WelberixErrorReporting {
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ErrorReportingSoap", Namespace="http://www.errorreports.example/webservice/")]
    public partial class ErrorReporting : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ReportErrorOperationCompleted;
        
        public ErrorReporting() {
            this.Url = global::Welberix.DALNENOR.Core.Properties.Settings.Default.Welberix_DALNENOR_Core_WelberixCom_ErrorReporting;
        }
        
        public event ReportErrorCompletedEventHandler ReportErrorCompleted;
        
        /// <summary>
        ///   Kept for InvokeAsync, which reads the SOAP mapping from this method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.errorreports.example/webservice/ReportError", RequestNamespace="http://www.errorreports.example/webservice/", ResponseNamespace="http://www.errorreports.example/webservice/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReportError(string strFromEmail, int nProductId, string strMsg, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] byteCompressedMsg) {
            object[] results = this.Invoke("ReportError", new object[] {
                        strFromEmail,
                        nProductId,
                        strMsg,
                        byteCompressedMsg});
            return ((string)(results[0]));
        }
        
        public void ReportErrorAsync(string strFromEmail, int nProductId, string strMsg, byte[] byteCompressedMsg, object userState) {
            if ((this.ReportErrorOperationCompleted == null)) {
                this.ReportErrorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportErrorOperationCompleted);
            }
            this.InvokeAsync("ReportError", new object[] {
                        strFromEmail,
                        nProductId,
                        strMsg,
                        byteCompressedMsg}, this.ReportErrorOperationCompleted, userState);
        }
        
        private void OnReportErrorOperationCompleted(object arg) {
            if ((this.ReportErrorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReportErrorCompleted(this, new ReportErrorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    public delegate void ReportErrorCompletedEventHandler(object sender, ReportErrorCompletedEventArgs e);
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReportErrorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReportErrorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
