/*
 * Client proxy for a SOAP RPC service, built on SoapHttpClientProtocol. It exposes two operations:
 * request, which sends one object argument, and help, which takes none. Each comes as a blocking
 * call plus a Begin/End pair for asynchronous use, and every variant returns the first element of
 * the reply as a plain object.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.Web.Services;

namespace www.zenlefen.de
{
    [WebServiceBindingAttribute(Name = "WebWeaverBinding", Namespace = "urn:WebWeaver")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WebWeaverService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
		/// <summary>
		/// The constructor sets a fixed endpoint; callers can assign Url afterwards to reach a
		/// different server.
		/// </summary>
		public WebWeaverService()
		{
			this.Url = "http://soap-server.example/soap.php";
		}
		
		///<remarks/>
    	[System.Web.Services.Protocols.SoapRpcMethodAttribute("request", RequestNamespace="", ResponseNamespace="")]
    	[return: System.Xml.Serialization.SoapElementAttribute("results")]
    	public object request(object requests)
    	{
    		// Invoke serializes the argument under the name requests and blocks until the reply
    		// arrives; the single result is the first array element.
    		object[] results = this.Invoke("request", new object[] {
    		            requests});
			return ((object)(results[0]));
    	}
    	
    	///<remarks/>
    	public System.IAsyncResult Beginrequest(object requests, System.AsyncCallback callback, object asyncState)
    	{
			return this.BeginInvoke("request", new object[] {
			            requests}, callback, asyncState);
    	}
    	
    	///<remarks/>
    	public object Endrequest(System.IAsyncResult asyncResult)
    	{
			object[] results = this.EndInvoke(asyncResult);
			return ((object)(results[0]));
    	}

		///<remarks/>
    	[System.Web.Services.Protocols.SoapRpcMethodAttribute("help", RequestNamespace="", ResponseNamespace="")]
    	[return: System.Xml.Serialization.SoapElementAttribute("results")]
    	public object help()
    	{
    		object[] results = this.Invoke("help", new object[0]);
			return ((object)(results[0]));
    	}
    	
    	///<remarks/>
    	public System.IAsyncResult Beginhelp(System.AsyncCallback callback, object asyncState)
    	{
    		return this.BeginInvoke("help", new object[0], callback, asyncState);
    	}
    	
    	/// <remarks/>
    	public object Endhelp(System.IAsyncResult asyncResult)
    	{
			object[] results = this.EndInvoke(asyncResult);
			return ((object)(results[0]));
    	}
	}	
}
