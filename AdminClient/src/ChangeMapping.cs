using System;
using System.Windows.Forms;
using MideTec;
using PriveTix;
using static PriveTix.ConfigurationClass;


namespace AdminClient
{
	public partial class ChangeMapping : System.Windows.Forms.Form
	{
		public int MappingId { get; set; }
		public int SubType { get; set; }
		public string OldMappingName { get; set; }

		/// <summary>
		/// The label shows the localized caption followed by ": " and the old mapping name.
		/// </summary>
		public ChangeMapping(string oldMapping, int id, int sub)
		{
			OldMappingName = "";
			InitializeComponent();

			this.OldMappingNameLabel.Text = WebweaverResources.GetString("OldMappingNameLabel.Text");
			this.NewMappingLabel.Text = WebweaverResources.GetString("NewMappingLabel.Text");
			this.OKButton.Text = WebweaverResources.GetString("Admin.ChangeMappingForm.OkButton.Text");
			this.Text = WebweaverResources.GetString("Admin.ChangeMappingFormTitle.Text");
			this.OldMappingName = oldMapping;
			this.OldMappingNameLabel.Text = this.OldMappingNameLabel.Text + ": " + this.OldMappingName;
			this.MappingId = id;
			this.SubType = sub;
		}

		void OKButtonClick(object sender, EventArgs e)
		{
			// OKButton carries no DialogResult (under Mono a button's result closes the dialog
			// before Click runs), so None keeps the dialog open after the warning.
			if (this.NewMappingTextBox.Text == "" || this.NewMappingTextBox.Text == null)
			{
				MessageBox.Show(WebweaverResources.GetString("Admin.NoMappingEntered.Text"), WebweaverResources.GetString("Admin.NoMappingEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.None;
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			Plugin.PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.CommunicationWithServer.Text"));
			try
			{
				// The request has four blocks: session, options, focus, then the method call as
				// name/value pairs.
				string[][][] WebServiceMatrix = new string[4][][];
				WebServiceMatrix[0] = DataTypes.SetSession(WebweaverConfiguration.sessionId);
				WebServiceMatrix[1] = DataTypes.SetOptions(string.Empty);
				WebServiceMatrix[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
				WebServiceMatrix[3] = new string[3][];
				WebServiceMatrix[3][0] = new string[2] { "method", "set_mapping" };
				WebServiceMatrix[3][1] = new string[2] { "id", this.MappingId.ToString() };
				WebServiceMatrix[3][2] = new string[2] { "name", this.NewMappingTextBox.Text };

				WebServiceCaller wsCaller = new WebServiceCaller();
				HandleWebWeaverWebServiceResponse hwwwsr = new HandleWebWeaverWebServiceResponse(wsCaller.RequestFunctionFromWebServiceResultObject(WebServiceMatrix));
				if (hwwwsr.GetParameterBoolFromHashTable("result"))
				{
					// Each successful call returns a new session id, which later requests must
					// use.
					WebweaverConfiguration.sessionId = (string)hwwwsr.GetParameterValueFromHashTable("session_id");
					// The break must follow the Remove/Add. Changing the dictionary while
					// enumerating its Values would throw on the next iteration.
					foreach (MappingEntry mapping in WebweaverUser.MappingList.Values)
					{
						if (mapping.Id == this.MappingId && mapping.SubType == this.SubType)
						{
							MappingEntry entry = mapping;
							System.Collections.Hashtable hMapping = (System.Collections.Hashtable)hwwwsr.GetParameterValueFromHashTable("mapping");
							entry.Name = (string)hMapping["name"];
							entry.Id = this.MappingId;
							entry.SubType = this.SubType;
							// The entry is re-keyed under MappingId. The name comes from the
							// server's reply, not from the text box.
							WebweaverUser.MappingList.Remove(mapping.Id);
							WebweaverUser.MappingList.Add(entry.Id, entry);
							break;
						}
					}
					Cursor.Current = Cursors.Default;
					Plugin.PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
					DialogResult = DialogResult.OK;
				}
				else
				{
					if (hwwwsr.GetParameterValueFromHashTable("result").ToString() == "RETRY" || hwwwsr.GetParameterValueFromHashTable("result").ToString() == "RESUME")
					{
						// RETRY or RESUME sends the same request again by re-entering this
						// handler.
						this.OKButtonClick(sender, e);
					}
					if (hwwwsr.GetParameterValueFromHashTable("result").ToString() == "ERROR" || hwwwsr.GetParameterValueFromHashTable("result").ToString() == "FATAL")
					{
						Cursor.Current = Cursors.Default;
						Plugin.PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
						MessageBox.Show(WebweaverErrorMessages.GetErrorMessage((string)hwwwsr.GetParameterValueFromHashTable("error")), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception)
			{
				Cursor.Current = Cursors.Default;
				Plugin.PluginClass.GetAdminForm().SetMainStatusBarText(WebweaverResources.GetString("Admin.Ready.Text"));
				MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
			// The dialog closes in every outcome except empty input.
			this.Close();
		}

		void DismissButtonClick(object sender, EventArgs e)
		{
			Close();
		}
	}
}
