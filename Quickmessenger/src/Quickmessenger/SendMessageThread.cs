/*
 * Sends one quick message, with an optional file, to a single receiver from a background thread
 * and echoes it into the dialog's text boxes. StartSendThread serializes sends through a shared
 * busy flag, then calls SendMessage until it succeeds or numberOfSendingAttempts calls have
 * failed. SendMessage uploads the file first, posts send_quick_message with the upload's id, and
 * advances the progress bar. On success it queues AddMessageToAllTextBoxAfterSend and
 * AddMessageToSingleTextBoxAfterSend on the UI thread through BeginInvoke. The single-box method
 * also clears the write box, releases the session busy flag and may hide the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PriveTix;
using MideTec;

namespace Quickmessenger
{
    public class SendMessageThread
    {
        /// <summary>
        /// These delegate types let the two GUI methods be queued with BeginInvoke from the sending
        /// thread.
        /// </summary>
        private delegate void AddMessageToAllTextBoxAfterSendDelegate(String[] tempLines);

        //---------------------------------GUI-UPDATE----AFTER------SEND----MESSAGE-------------------------------------
        public void AddMessageToAllTextBoxAfterSend(String[] tempLines)
        {
            // Runs on the UI thread. tempLines[0] is the header in the current colour;
            // tempLines[1] is the text, which is recoloured with the configured send colour by
            // selecting from the length before it was appended up to the new end.
            RichTextBox textBox = Plugin.PluginClass.QuickMessengerDialog.RecievedMessagesTextBox;
            // On UNIX and MacOS the caret is first moved to the end and the colour set to black,
            // so the header is written in black.
            if (WebweaverConfigurationClass.osVersion == "UNIX" || WebweaverConfigurationClass.osVersion == "MacOS")
            {
                textBox.SelectionStart = textBox.TextLength;
                textBox.SelectionLength = 0;
                textBox.SelectionColor = Color.Black;
            }
            textBox.AppendText(tempLines[0]);

            // Example: with 40 characters after the header, a 5-character text and a 2-character
            // newline select positions 40 to 46, 7 characters, for colouring.
            int startLength = textBox.TextLength;

            textBox.AppendText(tempLines[1] + Environment.NewLine);
            textBox.SelectionStart = startLength;
            textBox.SelectionLength = textBox.TextLength - startLength;
            textBox.SelectionColor = Color.FromArgb(WebweaverConfigurationClass.sendMessageColor);

            // The caret goes back to the end with nothing selected, so ScrollToCaret shows the
            // newest line.
            textBox.SelectionStart = textBox.Text.Length;
            textBox.SelectionLength = 0;
            textBox.Focus();
            textBox.ScrollToCaret();
        }


        

        //---------------------------------GUI-UPDATE----AFTER------SEND----MESSAGE-------------------------------------
        public void AddMessageToSingleTextBoxAfterSend(RichTextBox singleTextBox, DateTime timeStamp, String[] tempLines)
        {
            // Runs on the UI thread for one rich text box on the selected tab. It writes a
            // localized header with the local short time in black, then the text in the send
            // colour; only on UNIX is the caret moved to the end first.
            if (WebweaverConfigurationClass.osVersion == "UNIX")
            {
                singleTextBox.SelectionStart = singleTextBox.TextLength;
                singleTextBox.SelectionLength = 0;
            }
            singleTextBox.SelectionColor = Color.Black;
            singleTextBox.AppendText(WebweaverResources.GetString("Messenger.SendTo.Text") + " " + timeStamp.ToLocalTime().ToShortTimeString() + ": ");
            singleTextBox.SelectionColor = Color.FromArgb(WebweaverConfigurationClass.sendMessageColor);
            singleTextBox.AppendText(tempLines[1] + Environment.NewLine);

            // The message font is applied only when one is configured and differs from the box's
            // font.
            if (QuickmessengerData.messageFont != null && singleTextBox.Font != QuickmessengerData.messageFont)
            {
                singleTextBox.Font = QuickmessengerData.messageFont;
            }
            if (WebweaverConfigurationClass.osVersion == "MacOS")
            {
                // On MacOS the box is sized to the tab control, less 8 pixels in width and 24 in
                // height.
                singleTextBox.Size = new Size(Plugin.PluginClass.QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Width - 8, Plugin.PluginClass.QuickMessengerDialog.GetRecievedMessagesTabControl().Size.Height - 24);
            }

            singleTextBox.Focus();
            singleTextBox.SelectionStart = singleTextBox.TextLength;
            singleTextBox.SelectionLength = 0;
            singleTextBox.ScrollToCaret();

            Plugin.PluginClass.QuickMessengerDialog.WriteMessageTextBox.Clear();
            Plugin.PluginClass.QuickMessengerDialog.Cursor = Cursors.Default;


            //re-attach message boldfont
            if (QuickmessengerData.messageFont != null && QuickmessengerData.messageFont != Plugin.PluginClass.QuickMessengerDialog.WriteMessageTextBox.Font)
            {
                Plugin.PluginClass.QuickMessengerDialog.WriteMessageTextBox.Font = QuickmessengerData.messageFont;
            }


            // The session busy flag is cleared by this echo, so the clear happens once per rich
            // text box on the selected tab.
            Plugin.PluginClass.SessionInformation.ThreadIsInWork = false;

            // With closeWindowAfterSending, the dialog is made fully transparent on Windows and
            // hidden elsewhere, and PluginState is set to false; otherwise focus returns to the
            // write box.
            if (Plugin.PluginClass.closeWindowAfterSending)
            {
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    Plugin.PluginClass.QuickMessengerDialog.Opacity = 0;
                }
                else
                {
                    Plugin.PluginClass.QuickMessengerDialog.Hide();
                }
                Plugin.PluginClass.PluginState = false;
            }
            else
            {
                Plugin.PluginClass.QuickMessengerDialog.WriteMessageTextBox.Focus();
            }
            // Processes pending window messages so the changes show at once.
            Application.DoEvents();
        }

        private delegate void AddMessageToSingleTextBoxAfterSendDelegate(RichTextBox singleTextBox, DateTime timeStamp, String[] tempLines);

        /// <summary>
        /// Static, so only one thread across all instances at a time can test and set
        /// SendMessageIsInWork.
        /// </summary>
        private static readonly object sendInWorkLock = new object();

        private String sendFile;
        private String recieverLogin;
        /// <summary>
        /// Id returned by the file upload; when it is null or empty, the request carries no file.
        /// </summary>
        private String sendMessageThreadFile;
        private String sendMessageThreadMessage;
        private ProgressBar mainProgressBar;

        public SendMessageThread(String reciever, String message, String file, ProgressBar progressBar)
        {
            this.recieverLogin = reciever;
            this.sendMessageThreadMessage = message;
            this.sendFile = file;
            this.mainProgressBar = progressBar;
        }


        public void StartSendThread()
        {
            // Holding the lock, waits until no other send is running and then claims the flag;
            // other senders block on the lock meanwhile.
            lock (sendInWorkLock)
            {
                while(QuickmessengerData.SendMessageIsInWork)
                {
                    System.Threading.Thread.Sleep(100);
                }
                QuickmessengerData.SendMessageIsInWork = true;
            }
            for (int i = 0; i < global::Plugin.PluginClass.numberOfSendingAttempts; )
            {
                // A failed send counts one attempt; a successful one sets the counter straight to
                // the number of attempts.
                i = SendMessage(sendMessageThreadMessage, recieverLogin) ? global::Plugin.PluginClass.numberOfSendingAttempts : i + 1;
            }
            // Released after the last attempt, whether or not any attempt succeeded.
            QuickmessengerData.SendMessageIsInWork = false;
        }

        //-----------------SEND------ON--SendButton-PRESS------------
        public bool SendMessage(string message, string recieverLogin)
        {
            // Progress steps: the maximum is the file's length divided by upAndDownloadPartSize,
            // plus 3. Example: a 250-byte file with a part size of 100 gives 2 + 3 = 5; with no
            // file, or a path that doesn't exist, the maximum is 3.
            MainForm.MainProgressBarVisible(true);
            //Progressbar
            MainForm.SetMaximumMainProgressBar((int)((File.Exists(sendFile) ? new FileInfo(sendFile).Length : 0) / MainFileEntry.upAndDownloadPartSize) + 3);
            MainForm.SetMainProgressBarValue(1);
            //Progressbar end

            if (!string.IsNullOrEmpty(sendFile))
            {
                // The upload runs on every attempt that has a file, so a repeated attempt uploads
                // the file again.
                this.sendMessageThreadFile = MainFileEntry.UploadFileToSessionFile(recieverLogin, this.sendFile, MainFileEntry.upAndDownloadPartSize);
            }
            MainForm.IncrementMainProgressBar();

            try
            {

                string[][][] dataObject = new string[4][][];
                dataObject[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                dataObject[1] = DataTypes.SetOptions(string.Empty);
                dataObject[2] = DataTypes.SetFocus("messenger", string.Empty);
                // The method block has three entries, or four when an upload id is to be imported.
                dataObject[3] = new string[(string.IsNullOrEmpty(this.sendMessageThreadFile)) ? 3 : 4][];
                dataObject[3][0] = new string[] { "method", "send_quick_message" };
                dataObject[3][1] = new string[] { "login", recieverLogin };
                dataObject[3][2] = new string[] { "text", message };
                if (!string.IsNullOrEmpty(this.sendMessageThreadFile))
                {
                    dataObject[3][3] = new string[] { "import_session_file", this.sendMessageThreadFile };
                }
                WebServiceCaller webcall = new WebServiceCaller();
                HandleWebWeaverWebServiceResponse result = new HandleWebWeaverWebServiceResponse(webcall.RequestFunctionFromWebServiceResultObject(dataObject));

                // On success, the session id in the reply replaces the stored one, as in the
                // polling thread.
                if (result.GetParameterBoolFromHashTable("result"))
                {
                    //set SessionId
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)result.GetParameterValueFromHashTable("session_id");

                    //Update the GUI
                    try
                    {
                        // Queued on the UI thread: re-enables Send and clears the write box.
                        Plugin.PluginClass.QuickMessengerDialog.BeginInvoke(new MethodInvoker(delegate
                        {
                            Plugin.PluginClass.QuickMessengerDialog.SendButton.Enabled = true;
                            Plugin.PluginClass.QuickMessengerDialog.SetWriteMessageTextBox(string.Empty);
                        }));

                        String[] tempLines = new String[2];
                        // The server's date for the send is used in both echo headers.
                        DateTime timeStamp = DateTimeHandler.GetLocalDateTimeFromUnix(result.GetParameterValueFromHashTable("date").ToString());
                        tempLines[0] = WebweaverResources.GetString("Messenger.To.Text") + " " + recieverLogin + " " + timeStamp.ToLocalTime().ToShortTimeString() + ": ";
                        // Display text: the file name alone when there is no text, otherwise the
                        // text followed by the file name on a new line; the name only when the
                        // upload gave an id.
                        if (string.IsNullOrEmpty(message))
                        {
                            message = string.IsNullOrEmpty(this.sendMessageThreadFile) ? message : Path.GetFileName(this.sendFile);
                        }
                        else
                        {
                            message += string.IsNullOrEmpty(this.sendMessageThreadFile) ? string.Empty : Environment.NewLine + Path.GetFileName(this.sendFile);
                        }
                        tempLines[1] = message;

                        // BeginInvoke returns at once; the echo methods run later on the UI
                        // thread.
                        object[] params1 = { tempLines };
                        Plugin.PluginClass.QuickMessengerDialog.RecievedMessagesTextBox.BeginInvoke(new AddMessageToAllTextBoxAfterSendDelegate(this.AddMessageToAllTextBoxAfterSend), params1);

                        TabPage tabPage = Plugin.PluginClass.QuickMessengerDialog.GetRecievedMessagesTabControlSelectedTab();
                        // Each rich text box on the selected tab gets the single-box echo.
                        foreach (Control newControl in tabPage.Controls)
                        {
                            if (newControl is RichTextBox)
                            {
                                var singleTextBox = (RichTextBox)newControl;
                                object[] parameters = { singleTextBox, timeStamp, tempLines };
                                singleTextBox.BeginInvoke(new AddMessageToSingleTextBoxAfterSendDelegate(this.AddMessageToSingleTextBoxAfterSend), parameters);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // An exception while queuing the GUI updates is swallowed, and the send still
                    // counts as successful.
                    MainForm.IncrementMainProgressBar();
                    MainForm.MainProgressBarVisible(false);
                    return true;
                }
                else
                {
                    MainForm.IncrementMainProgressBar();
                    MainForm.MainProgressBarVisible(false);
                    Plugin.PluginClass.QuickMessengerDialog.Cursor = Cursors.Default;
                    // ERROR and FATAL show the mapped error text in a box. Any other failure
                    // result, like an exception, returns false silently, so the caller tries
                    // again.
                    if (result.GetParameterValueFromHashTable("result").ToString() == "ERROR" || result.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)result.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Messenger.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {

            }
            // Reached from a failure result or an exception. The progress bar is advanced and
            // hidden here as well, which for a failure result is the second time.
            MainForm.IncrementMainProgressBar();
            MainForm.MainProgressBarVisible(false);
            Plugin.PluginClass.QuickMessengerDialog.Cursor = Cursors.Default;
            return false;
        }
    }
}
