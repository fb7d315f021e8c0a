/*
 * Client proxy for a SOAP service with two RPC operations, "request" and "help". Each can be
 * called synchronously, or asynchronously as a Begin/End pair. Invoke serializes the arguments and
 * posts them to Url, and the caller gets back the first returned value as an untyped object. An
 * End call needs the IAsyncResult from its matching Begin call.
 */
namespace Webweaver.www.zenlefen.de {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebWeaverBinding", Namespace="urn:WebWeaver")]
    public class WebWeaverService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint and user agent are set once here; callers can replace Url before making
        /// calls.
        /// </summary>
        public WebWeaverService() {
            this.Url = "http://soap.example/soap.php";
            // Name and version are joined with no separator between them.
            this.UserAgent = ProgramVersionClass.WebweaverProgramName + ProgramVersionClass.ProgramVersion;
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("request", RequestNamespace="", ResponseNamespace="")]
        [return: System.Xml.Serialization.SoapElementAttribute("results")]
        public object request(object requests) {
            // The RPC operation takes one parameter, so the argument goes in a one-element array.
            object[] results = this.Invoke("request", new object[] {
                        requests});
            return ((object)(results[0]));
        }
        
        public System.IAsyncResult Beginrequest(object requests, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("request", new object[] {
                        requests}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits for completion and rethrows any fault from the call.
        /// </summary>
        public object Endrequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("help", RequestNamespace="", ResponseNamespace="")]
        [return: System.Xml.Serialization.SoapElementAttribute("results")]
        public object help() {
            object[] results = this.Invoke("help", new object[0]);
            return ((object)(results[0]));
        }
        
        public System.IAsyncResult Beginhelp(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("help", new object[0], callback, asyncState);
        }
        
        public object Endhelp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
    }
}
