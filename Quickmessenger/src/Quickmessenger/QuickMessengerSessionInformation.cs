using System.Collections.Generic;
using System.Drawing;

namespace Quickmessenger
{
	/// <summary>
	/// What the messenger knows during one login: the contact list (as last shown and as last
	/// received), the messages the poll thread received and the window has not shown yet, and the
	/// contacts' pictures.
	/// </summary>
	public class QuickMessengerSessionInformation
	{
		/// <summary>
		/// The contacts as the window shows them.
		/// </summary>
		public QuickMessengerUser[] MessengerUserList { get; set; }

		/// <summary>
		/// The contacts of the last get_users reply.
		/// </summary>
		public QuickMessengerUser[] NewRecievedUserList { get; set; }

		/// <summary>
		/// Received messages that MainForm.UpdateUI has not shown yet.
		/// </summary>
		public List<QuickMessage> RecievedMessageList { get; set; }

		public bool ThreadIsInWork { get; set; }

		/// <summary>
		/// Pictures of the contacts, keyed by QuickMessengerUser.ToString() ("Name (login)").
		/// </summary>
		public static Dictionary<string, Image> HtMiniatures = new Dictionary<string, Image>();

		public QuickMessengerSessionInformation()
		{
			MessengerUserList = new QuickMessengerUser[0];
			NewRecievedUserList = new QuickMessengerUser[0];
			RecievedMessageList = new List<QuickMessage>();
		}
	}
}
