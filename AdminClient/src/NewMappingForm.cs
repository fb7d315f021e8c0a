/*
 * Asks for the name of a new mapping and, when OK is pressed, sends it to the web service together
 * with the role id and sub type given to the constructor. The request runs inside the click
 * handler, with a wait cursor and a status text on the plugin's main admin form while it lasts. On
 * success the session id is replaced by the one the server returned, and the new mapping, with the
 * id the server assigned, is appended to the shared static MappingArrayList. Empty input and a
 * RETRY result keep the dialog open; other outcomes close it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AdminClient;

namespace AdminClient
{
    public class NewMappingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public role id, sent as the mapping's type and copied into the new MappingEntryClass.
        /// </summary>
        public System.Int32 SelectedRoleId;
        /// <summary>
        /// Sub type sent as sub_type and stored on the new entry; set only by the constructor.
        /// </summary>
        private System.Int32 MappingSubType;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TextBox NewMappingTextBox;
        private System.Windows.Forms.Label NewMappingLabel;
        private System.ComponentModel.IContainer components = null;

        public NewMappingForm(System.Int32 RoleId, System.Int32 SubType)
        {
            // Runs before the resource lookups because they set captions on controls it creates.
            InitializeComponent();
            this.MappingSubType = SubType;
            this.SelectedRoleId = RoleId;
            Webweaver.WebweaverResourcesClass rm = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.NewMappingForm));

            this.Text = rm.GetString("Admin.NewMappingFormTitle.Text");
            this.OKButton.Text = rm.GetString("Admin.NewMappingForm.OkButton.Text");
            this.NewMappingLabel.Text = rm.GetString("NewMappingLabel.Text");
        }

       private void OKButtonClick(object sender, System.EventArgs e)
        {
            Webweaver.WebweaverResourcesClass rm = new Webweaver.WebweaverResourcesClass(typeof(AdminClient.NewMappingForm));
            

            // Rejects only an exactly empty name; a name made of spaces passes and is sent as
            // typed.
            if (this.NewMappingTextBox.Text.Equals("") == true)
            {
                MessageBox.Show(rm.GetString("Admin.NoNewMappingEntered.Text"), rm.GetString("Admin.NoNewMappingEntered.Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The OK button's DialogResult has already set the form's result to OK when Click
                // runs, so resetting it to None keeps the modal dialog open for another attempt.
                this.DialogResult = DialogResult.None;
                return;
            }

            // The status strip is refreshed at once because the web service call below runs on
            // this thread, and the form would not repaint before it returns.
            Cursor.Current = Cursors.WaitCursor;
            Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.CommunicationWithServer.Text");
            Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

            Webweaver.HandleWebWeaverWebServiceResponseClass HandleSoapResponse = null;
                
            try
            {
                // Four method calls go out in one request. Each is a list of [key, value] pairs
                // whose first pair names the method: set_session with the stored session id,
                // set_options asking for serialized output, set_focus on the institution's
                // administration object, and add_mapping carrying type, sub_type and name. Adding
                // a pair to a group means enlarging its second-level array; for example,
                // ServiceInput[3] holds exactly four pairs.
                System.String[][][] ServiceInput = null;
                ServiceInput = new System.String[4][][];
                ServiceInput[0] = new System.String[2][];
                ServiceInput[1] = new System.String[2][];
                ServiceInput[2] = new System.String[3][];
                ServiceInput[3] = new System.String[4][];
                ServiceInput[0][0] = new System.String[2];
                ServiceInput[0][0][0] = "method";
                ServiceInput[0][0][1] = "set_session";
                ServiceInput[0][1] = new System.String[2];
                ServiceInput[0][1][0] = "session_id";
                ServiceInput[0][1][1] = Webweaver.MainForm.WebweaverConfiguration.SessionId;
                ServiceInput[1][0] = new System.String[2];
                ServiceInput[1][0][0] = "method";
                ServiceInput[1][0][1] = "set_options";
                ServiceInput[1][1] = new System.String[2];
                ServiceInput[1][1][0] = "output";
                ServiceInput[1][1][1] = "serialized";
                ServiceInput[2][0] = new System.String[2];
                ServiceInput[2][0][0] = "method";
                ServiceInput[2][0][1] = "set_focus";
                ServiceInput[2][1] = new System.String[2];
                ServiceInput[2][1][0] = "login";
                ServiceInput[2][1][1] = Plugin.PluginClass.Institution;
                ServiceInput[2][2] = new System.String[2];
                ServiceInput[2][2][0] = "object";
                ServiceInput[2][2][1] = "administration";
                ServiceInput[3][0] = new System.String[2];
                ServiceInput[3][0][0] = "method";
                ServiceInput[3][0][1] = "add_mapping";
                ServiceInput[3][1] = new System.String[2];
                ServiceInput[3][1][0] = "type";
                ServiceInput[3][1][1] = SelectedRoleId.ToString();
                ServiceInput[3][2] = new System.String[2];
                ServiceInput[3][2][0] = "sub_type";
                ServiceInput[3][2][1] = MappingSubType.ToString();
                ServiceInput[3][3] = new System.String[2];
                ServiceInput[3][3][0] = "name";
                ServiceInput[3][3][1] = this.NewMappingTextBox.Text;


                Webweaver.WebServiceCallerClass WebServiceCaller = new Webweaver.WebServiceCallerClass();
                
                // The result object is cast to a Hashtable. Any other type throws into the catch
                // below, as does any failure inside the call.
                HandleSoapResponse =
                    new Webweaver.HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)(object)WebServiceCaller.RequestFunctionFromWebServiceResultObject(ServiceInput));

                // Success arrives as a boxed boolean true; failures carry strings such as RETRY,
                // ERROR or FATAL, which Equals(true) never matches.
                if (HandleSoapResponse.GetParameterValueFromHashTable("result").Equals(true) == true)
                {
                    System.String ReceivedSessionIdString = (System.String)HandleSoapResponse.GetParameterValueFromHashTable("session_id");
                    // Stores the server-issued session id so that later requests send the current
                    // one.
                    Webweaver.MainForm.WebweaverConfiguration.SessionId = ReceivedSessionIdString;

                    MappingEntryClass MappingEntry = new MappingEntryClass();
                    System.Collections.Hashtable MappingTable = (System.Collections.Hashtable)HandleSoapResponse.GetParameterValueFromHashTable("mapping");
                    // The unboxing cast needs the id to arrive as a 32-bit integer; any other type
                    // throws and ends in the catch with a Cancel result.
                    System.Int32 MappingId = (System.Int32)MappingTable["id"];

                    MappingEntry.Name = (System.String)MappingTable["name"];
                    MappingEntry.Type = SelectedRoleId;
                    MappingEntry.Id = MappingId;
                    MappingEntry.SubType = MappingSubType;

                    // The new entry goes into the shared static list, which is the only place this
                    // dialog records the created mapping.
                    WebweaverUserClass.MappingArrayList.Add(MappingEntry);

                    Cursor.Current = Cursors.Arrow;
                    Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                    Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                    this.Close();
                }
                else
                {
                    
                    // RETRY keeps the dialog open, so that pressing OK again sends the whole
                    // request again.
                    if (HandleSoapResponse.GetParameterValueFromHashTable("result").Equals("RETRY") == true)
                    {
                        Cursor.Current = Cursors.Arrow;
                        Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    if (HandleSoapResponse.GetParameterValueFromHashTable("result").Equals("RESUME") == true)
                    {
                        
                    }

                    if (HandleSoapResponse.GetParameterValueFromHashTable("result").Equals("ERROR") == true)
                    {
                        Cursor.Current = Cursors.Arrow;
                        Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                        Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                        // The server's error code is turned into readable text by the shared error
                        // message class before it is shown.
                        System.String Error = (System.String)HandleSoapResponse.GetParameterValueFromHashTable("error");
                        MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error), rm.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    if (HandleSoapResponse.GetParameterValueFromHashTable("result").Equals("FATAL") == true)
                    {
                        Cursor.Current = Cursors.Arrow;
                        Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                        Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                        System.String Error = (System.String)HandleSoapResponse.GetParameterValueFromHashTable("error");
                        MessageBox.Show(Webweaver.WebweaverErrorMessagesClass.GetErrorMessage(Error), rm.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    Cursor.Current = Cursors.Arrow;
                    Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                    Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();

                    // Any result that is neither true nor RETRY ends here and closes the dialog
                    // after showing any message.
                    this.Close();
                }
                
                }
            catch (System.Exception)
            {
                Cursor.Current = Cursors.Arrow;
                Plugin.PluginClass.AdminForm.MainStatusBar.Text = rm.GetString("Admin.Ready.Text");
                Plugin.PluginClass.AdminForm.MainStatusStrip.Refresh();
                // Overrides the OK result with Cancel before the connection failure message is
                // shown.
                this.DialogResult = DialogResult.Cancel;
                MessageBox.Show(rm.GetString("Admin.ConnectionFailure.Text"), rm.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            
            // Also reached after the success branch, the error branches and the catch, each of
            // which has already called Close itself.
            this.Close();
        }


        void DismissButtonClick(object sender, System.EventArgs e)
        {
            this.Close();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.NewMappingLabel = new System.Windows.Forms.Label();
            this.NewMappingTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NewMappingLabel
            // 
            this.NewMappingLabel.Location = new System.Drawing.Point(12, 12);
            this.NewMappingLabel.Name = "NewMappingLabel";
            this.NewMappingLabel.Size = new System.Drawing.Size(123, 23);
            this.NewMappingLabel.TabIndex = 0;
            this.NewMappingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NewMappingTextBox
            // 
            this.NewMappingTextBox.Location = new System.Drawing.Point(141, 12);
            this.NewMappingTextBox.Name = "NewMappingTextBox";
            this.NewMappingTextBox.Size = new System.Drawing.Size(194, 20);
            this.NewMappingTextBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(39, 49);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(96, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(205, 49);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(96, 23);
            this.DismissButton.TabIndex = 3;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // NewMappingForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(347, 85);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewMappingTextBox);
            this.Controls.Add(this.NewMappingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewMappingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NewMappingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
