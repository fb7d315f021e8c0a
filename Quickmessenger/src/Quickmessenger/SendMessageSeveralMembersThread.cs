using System.Collections.Generic;

namespace Quickmessenger
{
    /// <summary>
    /// Sends one message to several receivers, retrying until a send succeeds or the attempts are
    /// used up.
    /// </summary>
    public class SendMessageSeveralMembersThread
    {
        private List<QuickMessengerUser> recieverList;
        private string message;

        public SendMessageSeveralMembersThread(List<Quickmessenger.QuickMessengerUser> list, string mesage)
        {
            recieverList = list;
            message = mesage;
        }
        public void StartSendThread()
        {
            // A failed send counts one attempt; a successful one sets the counter straight to the
            // number of attempts.
            for(int i = 0; i < global::Plugin.PluginClass.numberOfSendingAttempts; )
            {
                i = global::Plugin.PluginClass.QuickMessengerDialog.FindMembersForm.SendMessage(message, recieverList) ? global::Plugin.PluginClass.numberOfSendingAttempts : i + 1;
            }
        }
    }
}
