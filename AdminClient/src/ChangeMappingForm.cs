/*
 * Dialog that renames one mapping on the server: the constructor stores the mapping's old name, id
 * and subtype, and the OK handler sends a rename request to the web service. On success, the
 * handler writes the returned session id back into the shared configuration. It then replaces the
 * matching entry in WebweaverUserClass.MappingArrayList with the name the server returned. The
 * handler also drives the main admin form's wait cursor and status bar text while it talks to the
 * server, and resets them before each message box or close.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace AdminClient
{
	public partial class ChangeMappingForm : Form
	{
		private Button DismissButton;
		private Button OKButton;
		private TextBox NewMappingTextBox;
		private Label NewMappingLabel;
		private Label OldMappingNameLabel;
		/// <summary>
		/// Public so the caller can read them back after the dialog closes; MappingId and SubType
		/// together select which list entry is updated on success.
		/// </summary>
		public string OldMappingName = "";
		public int MappingId = 0;
		public int SubType = 0;

		public ChangeMappingForm(string OldMapping, int Id, int Sub)
		{
			InitializeComponent();

			Webweaver.WebweaverResourcesClass ChangeMappingFormResources = new Webweaver.WebweaverResourcesClass(typeof(ChangeMappingForm));

			// The label text comes from resources first; the old mapping name is appended to it
			// below, giving text like "<resource text>: <old name>".
			OldMappingNameLabel.Text = ChangeMappingFormResources.GetString("OldMappingNameLabel.Text");
			NewMappingLabel.Text = ChangeMappingFormResources.GetString("NewMappingLabel.Text");
			OKButton.Text = ChangeMappingFormResources.GetString("Admin.ChangeMappingForm.OkButton.Text");
			Text = ChangeMappingFormResources.GetString("Admin.ChangeMappingFormTitle.Text");

			OldMappingName = OldMapping;
			OldMappingNameLabel.Text = OldMappingNameLabel.Text + ": " + OldMappingName;
			MappingId = Id;
			SubType = Sub;
		}

		/// <summary>
		/// The OK button carries DialogResult.OK from the designer, so the dialog would close on
		/// click unless this handler resets it.
		/// </summary>
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			Webweaver.WebweaverResourcesClass ChangeMappingFormResources = new Webweaver.WebweaverResourcesClass(typeof(ChangeMappingForm));

			// An empty name is rejected locally, before any server call.
			if (NewMappingTextBox.Text.Equals(""))
			{
				MessageBox.Show(ChangeMappingFormResources.GetString("Admin.NoMappingEntered.Text"),
				ChangeMappingFormResources.GetString("Admin.NoMappingEntered.Title"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
				// Clearing the result cancels the close triggered by the button's DialogResult.OK,
				// so the user can still type a name.
				DialogResult = DialogResult.None;
				return;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			Plugin.PluginClass.AdminForm.MainStatusBar.Text = ChangeMappingFormResources.GetString("Admin.CommunicationWithServer.Text");
			Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

			Webweaver.HandleWebWeaverWebServiceResponseClass Result = null;
			try
			{
				// The request is four groups of key/value pairs; each group opens with a "method"
				// pair naming a step: set_session with the session id, set_options asking for
				// serialized output, set_focus on the institution login and the administration
				// object, then set_mapping with the id and new name.
				string[][][] service_input = null;
				service_input = new string[4][][];
				service_input[0] = new string[2][];
				service_input[1] = new string[2][];
				service_input[2] = new string[3][];
				service_input[3] = new string[3][];
				service_input[0][0] = new string[2];
				service_input[0][0][0] = "method";
				service_input[0][0][1] = "set_session";
				service_input[0][1] = new string[2];
				service_input[0][1][0] = "session_id";
				service_input[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
				service_input[1][0] = new string[2];
				service_input[1][0][0] = "method";
				service_input[1][0][1] = "set_options";
				service_input[1][1] = new string[2];
				service_input[1][1][0] = "output";
				service_input[1][1][1] = "serialized";
				service_input[2][0] = new string[2];
				service_input[2][0][0] = "method";
				service_input[2][0][1] = "set_focus";
				service_input[2][1] = new string[2];
				service_input[2][1][0] = "login";
				service_input[2][1][1] = Plugin.PluginClass.Institution;
				service_input[2][2] = new string[2];
				service_input[2][2][0] = "object";
				service_input[2][2][1] = "administration";
				service_input[3][0] = new string[2];
				service_input[3][0][0] = "method";
				service_input[3][0][1] = "set_mapping";
				service_input[3][1] = new string[2];
				service_input[3][1][0] = "id";
				service_input[3][1][1] = Convert.ToString(MappingId);
				service_input[3][2] = new string[2];
				service_input[3][2][0] = "name";
				service_input[3][2][1] = NewMappingTextBox.Text;
				Webweaver.WebServiceCallerClass WebCaller = new Webweaver.WebServiceCallerClass();
				Hashtable RequestResult = WebCaller.RequestFunctionFromWebServiceResultObject(service_input);
				Result = new Webweaver.HandleWebWeaverWebServiceResponseClass(RequestResult);

				// A boolean true marks success; any other result is compared against the status
				// strings below.
				if (Result.GetParameterValueFromHashTable("result").Equals(true))
				{
					// The server returns a session id with the result, and it is stored so the
					// next request sends the current one.
					string SessionId = (string)Result.GetParameterValueFromHashTable("session_id");
					Webweaver.MainForm.WebweaverConfiguration.SessionId = SessionId;
					for (int LoopCounter = 0; LoopCounter <= WebweaverUserClass.MappingArrayList.Count - 1; LoopCounter++)
					{
						MappingEntryClass Mapping = (MappingEntryClass)WebweaverUserClass.MappingArrayList[LoopCounter];
						// An entry matches only if both id and subtype agree, so mappings that
						// share an id under another subtype stay untouched.
						if (Mapping.Id.Equals(MappingId) && Mapping.SubType.Equals(SubType))
						{
							// Mapping Ändern
							MappingEntryClass NewMapping = Mapping;
							// The stored name is the one echoed back in the server's "mapping"
							// table, not the text typed in the box.
							Hashtable HashTableMapping = (Hashtable)Result.GetParameterValueFromHashTable("mapping");
							NewMapping.Name = (string)HashTableMapping["name"];
							NewMapping.Id = MappingId;
							NewMapping.SubType = SubType;
							// Alten Wert entfernen
							WebweaverUserClass.MappingArrayList.Remove(Mapping);
							// Neuen Wert anhängen
							WebweaverUserClass.MappingArrayList.Add(NewMapping);
						}
					}
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
					Plugin.PluginClass.AdminForm.MainStatusBar.Text = ChangeMappingFormResources.GetString("Admin.Ready.Text");
					Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

					Close();
				}
				else
				{
					// RETRY and RESUME both rerun the whole handler, which rebuilds the request
					// with the session id now held in the configuration.
					if (Result.GetParameterValueFromHashTable("result").Equals("RETRY"))
					{
						OKButtonClick(sender, e);
					}
					if (Result.GetParameterValueFromHashTable("result").Equals("RESUME"))
					{
						OKButtonClick(sender, e);
					}
					if (Result.GetParameterValueFromHashTable("result").Equals("ERROR"))
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
						Plugin.PluginClass.AdminForm.MainStatusBar.Text = ChangeMappingFormResources.GetString("Admin.Ready.Text");
						Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

						string Error = (string)Result.GetParameterValueFromHashTable("error");
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error),
						ChangeMappingFormResources.GetString("Admin.ConnectionFailure.Title"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					}
					// FATAL resets only the cursor and leaves the status bar text as set during
					// the call.
					if (Result.GetParameterValueFromHashTable("result").Equals("FATAL"))
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

						string Error = (string)Result.GetParameterValueFromHashTable("error");
						MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error),
							ChangeMappingFormResources.GetString("Admin.ConnectionFailure.Title"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
					Close();
				}
			}
			catch (Exception)
			{
				// Any exception thrown while building, sending or reading the request, including a
				// missing key or a failed cast, ends up here with a generic connection-failure
				// message.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
				Plugin.PluginClass.AdminForm.MainStatusBar.Text = ChangeMappingFormResources.GetString("Admin.Ready.Text");
				Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

				MessageBox.Show(ChangeMappingFormResources.GetString("Admin.ConnectionFailure.Text"),
				ChangeMappingFormResources.GetString("Admin.ConnectionFailure.Title"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
			}
			// Runs after the try block on every path that got past the empty-name check, so the
			// dialog closes whether the call succeeded, failed or threw.
			Close();
		}

		private void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}

	}
}
