using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// Proxy of the host lookup service (PriveTix.WebServiceCaller.GetRemoteInformationService).
// Same binding as Zenrenia.de.ww3_dev.www.ZenreNiaService; the one call takes the login and
// returns the server that is responsible for it ("host[:port]").

namespace Zenrenia.de.zenrenia.fork
{
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="WebWeaverBinding", Namespace="urn:WebWeaver")]
public class ZenreNiaService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    public ZenreNiaService() {
        // Endpoint used unless a caller sets Url before invoking.
        this.Url = "http://server.example/service/soap.php";
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("get_responsible_host", RequestNamespace="", ResponseNamespace="")]
    [return: System.Xml.Serialization.SoapElementAttribute("results")]
    public string get_responsible_host(string login) {
        object[] results = this.Invoke("get_responsible_host", new object[] {
                    login});
        return ((string)(results[0]));
    }
}
}
