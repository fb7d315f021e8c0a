using System;
using System.Collections;
using MideTec;

// Class names of the older program generation that module files still use. Each one is the
// same class as its newer twin (which is built); the old implementations stay out of the build.
namespace Webweaver
{
	/// <summary>old name of PriveTix.WebServiceCaller</summary>
	public class WebServiceCallerClass : PriveTix.WebServiceCaller
	{
	}

	/// <summary>old name of PriveTix.HandleWebWeaverWebServiceResponse</summary>
	public class HandleWebWeaverWebServiceResponseClass : PriveTix.HandleWebWeaverWebServiceResponse
	{
		public HandleWebWeaverWebServiceResponseClass(string[][] Response) : base(Response)
		{
		}

		public HandleWebWeaverWebServiceResponseClass(Hashtable Response) : base(Response)
		{
		}

		public HandleWebWeaverWebServiceResponseClass(object Response) : base(Response)
		{
		}
	}

	/// <summary>old name of MideTec.WebweaverResources (texts from translations.xml)</summary>
	public class WebweaverResourcesClass : System.ComponentModel.ComponentResourceManager
	{
		public WebweaverResourcesClass(Type T) : base(T)
		{
		}

		public override string GetString(string ResourceName)
		{
			return WebweaverResources.GetString(ResourceName);
		}
	}

	/// <summary>old name of PriveTix.WebBrowserClass</summary>
	public class WebBrowserClass : PriveTix.WebBrowserClass
	{
	}

	/// <summary>old name of MideTec.WebweaverErrorMessages</summary>
	public class WebweaverErrorMessagesClass : WebweaverErrorMessages
	{
	}
}
