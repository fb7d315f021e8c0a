// Stand-in for the Outlook security manager (AddinExpress.Outlook.SecurityManager), an add-in
// of the Outlook host program that no registry serves. PimSync connects it to a running Outlook
// to switch Outlook's object model warnings off during a sync; there is no Outlook here, so it
// only keeps the values it is given.
namespace AddinExpress.Outlook
{
	public class SecurityManager
	{
		private object application;

		/// <summary>Whether Outlook's object model warnings are switched off.</summary>
		public bool DisableOOMWarnings { get; set; }

		/// <summary>Attaches to the given Outlook application object.</summary>
		public void ConnectTo(object outlookApplication)
		{
			this.application = outlookApplication;
		}
	}
}
