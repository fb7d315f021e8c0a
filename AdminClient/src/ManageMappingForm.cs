/*
 * Dialog for listing, adding, changing and deleting the mappings of one role, read from the shared
 * WebweaverUserClass.MappingArrayList and split into two tabs by SubType 1 and 2. The role combo
 * box offers only roles with CanHaveMappings, and each handler turns the selected role name back
 * into its RoleId by scanning WebweaverUserClass.RoleArrayList. Adding and changing open
 * NewMappingForm or ChangeMappingForm modally and rebuild both lists on OK. Deleting sends a
 * command list to the web service and, on success, removes the entry from MappingArrayList itself.
 * The change and erase buttons are enabled only by a selection in the visible tab's list, and are
 * disabled again after each rebuild or tab switch.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using Webweaver;
using Plugin;

namespace AdminClient
{
    public class ManageMappingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows names of mappings whose SubType is 1 on the first tab, for the role chosen in
        /// RoleComboBox.
        /// </summary>
        private System.Windows.Forms.ListBox MappingListBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button ChangeMappingButton;
        private System.Windows.Forms.Button EraseMappingButton;
        private System.Windows.Forms.Button NewMappingButton;
        /// <summary>
        /// Shows names of mappings whose SubType is 2 on the second tab; tab index 1 in the
        /// selection handlers refers to this list.
        /// </summary>
        private System.Windows.Forms.ListBox MappingBListBox;
        private System.Windows.Forms.TabPage MappingBTabPage;
        private System.Windows.Forms.TabPage MappingATabPage;
        private System.Windows.Forms.TabControl MappingTabControl;
        /// <summary>
        /// Holds role names only, so every handler recovers the RoleId by matching this text
        /// against RoleEntry.RoleName.
        /// </summary>
        private System.Windows.Forms.ComboBox RoleComboBox;
        private System.Windows.Forms.GroupBox RoleGroupBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Text is loaded through WebweaverResourcesClass keyed to this form's type after
        /// InitializeComponent has created the controls, so the designer placeholders such as
        /// "tabPage1" are overwritten.
        /// </summary>
        public ManageMappingForm()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            WebweaverResourcesClass Res = new WebweaverResourcesClass(typeof(ManageMappingForm));
            this.RoleGroupBox.Text = Res.GetString("RoleGroupBox.Text");
            this.MappingATabPage.Text = Res.GetString("MappingATabPage.Text");
            this.MappingBTabPage.Text = Res.GetString("MappingBTabPage.Text");
            this.ChangeMappingButton.Text = Res.GetString("ChangeMappingButton.Text");
            this.NewMappingButton.Text = Res.GetString("NewMappingButton.Text");
            this.EraseMappingButton.Text = Res.GetString("EraseMappingButton.Text");
            this.OKButton.Text = Res.GetString("Admin.ManageMappingForm.OkButton.Text");
            this.Text = Res.GetString("Admin.ManageMappingFormTitle.Text");
            
            // Only roles with CanHaveMappings set to true are offered, so roles without mappings
            // never appear in the combo box.
            for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
            {
                RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                if(RoleEntry.CanHaveMappings.Equals(true)) RoleComboBox.Items.Add(RoleEntry.RoleName);
            }
            // Index 0 is set only when a role can have mappings. When the combo box has entries,
            // it raises RoleComboBoxSelectedIndexChanged and fills both lists for the first role.
            if(RoleComboBox.Items.Count>0) RoleComboBox.SelectedIndex=0;
            // The tab and list handlers are attached only here, after the first fill at index 0.
            // The combo box handler is already attached in InitializeComponent, which is why
            // setting SelectedIndex above fills the lists.
            RoleComboBox.DropDownStyle= ComboBoxStyle.DropDownList;
            
            ChangeMappingButton.Enabled=false;
            EraseMappingButton.Enabled=false;
            MappingTabControl.SelectedIndexChanged += new System.EventHandler(this.MappingControlChanged);
            this.MappingListBox.SelectedIndexChanged+= new System.EventHandler(this.MappingListBoxSelectedIndexChanged);
            this.MappingBListBox.SelectedIndexChanged+= new System.EventHandler(this.MappingListBoxSelectedIndexChanged);

        }

        // Mapping anlegen
        private void NewMappingButtonClick(object sender, System.EventArgs e)
        {
            // Refused when the current right string is exactly "admin"; any other value lets the
            // dialog open. The same check guards change and erase.
            WebweaverResourcesClass Res = new WebweaverResourcesClass(typeof(MainForm));
            if(MainForm.AdminRightInActualInstitution.Equals("admin"))
            {
                MessageBox.Show(Res.GetString("Admin.NotCorrectRightForFunction.Text"),Res.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                NewMappingForm AMForm = null;
                
                // The role lookup keeps the last RoleArrayList entry whose name matches; RoleId
                // stays 0 when none does. A role must be selected, because SelectedItem is read
                // directly.
                int RoleId=0;
                for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                {
                    RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                    if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) RoleId = RoleEntry.RoleId;
                }

                // The visible tab picks the subtype passed to the dialog: 1 for the first tab, 2
                // for the second.
                if(MappingTabControl.SelectedTab.Equals(MappingATabPage))
                {
                    AMForm = new NewMappingForm(RoleId,1);
                }
                else
                {
                    AMForm = new NewMappingForm(RoleId,2);
                }
                // SelectedRoleId is set to the same role id found by the name lookup above.
                for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                {
                    RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                    if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) AMForm.SelectedRoleId = RoleEntry.RoleId;
                }

                // On OK both lists are rebuilt from MappingArrayList for the selected role, with
                // the same filter as RoleComboBoxSelectedIndexChanged. Any other result leaves the
                // lists unchanged.
                if(AMForm.ShowDialog().Equals(DialogResult.OK))
                { 
                    MappingListBox.Items.Clear();
                    MappingBListBox.Items.Clear();
                    MappingListBox.SelectedIndex=-1;
                    MappingBListBox.SelectedIndex=-1;
                    for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                    {
                        RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                        if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) RoleId = RoleEntry.RoleId;
                    }
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingEntry.Type.Equals(RoleId))
                        {
                            if(MappingEntry.SubType.Equals(1)) 
                            {
                                MappingListBox.Items.Add(MappingEntry.Name);
                            }
                            if(MappingEntry.SubType.Equals(2))
                            {
                                MappingBListBox.Items.Add(MappingEntry.Name);
                            }
                        }
                    }
                    MappingListBox.Sorted=true;
                    MappingBListBox.Sorted=true;
                    
                    EraseMappingButton.Enabled=false;
                    ChangeMappingButton.Enabled=false;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here whatever the dialog result was.
                AMForm.Dispose();
            }
        }

        // Mapping löschen
        private void EraseMappingButtonClick(object sender, System.EventArgs e)
        {
            WebweaverResourcesClass Res = new WebweaverResourcesClass(typeof(MainForm));
            if(MainForm.AdminRightInActualInstitution.Equals("admin"))
            {
                MessageBox.Show(Res.GetString("Admin.NotCorrectRightForFunction.Text"),Res.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                
                // MappingToBeDeleted is used only in the confirmation text; Id is what is sent to
                // the server.
                string MappingToBeDeleted=null;
                int Id=0;
                int MappingRoleId = 0;
                for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                {
                    RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                    if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) MappingRoleId = RoleEntry.RoleId;
                }
                // The id is found by name, SubType and role. If two such entries share a name,
                // the last one wins. Id stays 0 if none matches.
                if(MappingTabControl.SelectedTab.Equals(MappingATabPage))
                {
                    MappingToBeDeleted = MappingListBox.SelectedItem.ToString();
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingListBox.SelectedItem.ToString().Equals(MappingEntry.Name)&&MappingEntry.SubType.Equals(1)&&MappingEntry.Type.Equals(MappingRoleId)) Id = MappingEntry.Id;
                    }
                }
                else
                {
                    MappingToBeDeleted = MappingBListBox.SelectedItem.ToString();
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingBListBox.SelectedItem.ToString().Equals(MappingEntry.Name)&&MappingEntry.SubType.Equals(2)&&MappingEntry.Type.Equals(MappingRoleId)) Id = MappingEntry.Id;
                    }
                }
                
                // The "%1" placeholder in the localized question is replaced by the selected
                // mapping name.
                string Question = Res.GetString("Admin.DeleteMapping.Text1");
                Question = Question.Replace("%1",MappingToBeDeleted);

                // Only OK goes on to the server call; Cancel leaves everything unchanged.
                if(MessageBox.Show(Question,Res.GetString("Admin.DeleteMapping.Title"),MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(DialogResult.OK))
                {
                    
                    HandleWebWeaverWebServiceResponseClass Response = null;
                    try
                    {
                        // Four command groups, each a list of name/value pairs headed by a
                        // "method" pair: set the session id, ask for serialized output, focus on
                        // the institution login's "administration" object, then delete_mapping
                        // with the id found above. With no match found the id is "0".
                        String[][][] cmds = null;
                        cmds = new string[4][][];
                        cmds[0]= new string[2][];
                        cmds[1]= new string[2][];
                        cmds[2]= new string[3][];
                        cmds[3]= new string[2][];

                        cmds[0][0] = new string[2];
                        cmds[0][0][0]="method";
                        cmds[0][0][1]="set_session";
                        cmds[0][1] = new string[2];
                        cmds[0][1][0]="session_id";
                        cmds[0][1][1]=Webweaver.MainForm.WebweaverConfiguration.SessionId;
                        
                        cmds[1][0]= new string[2];
                        cmds[1][0][0] = "method";
                        cmds[1][0][1] = "set_options";
                        cmds[1][1]= new string[2];
                        cmds[1][1][0] = "output";
                        cmds[1][1][1] = "serialized";
                        cmds[2][0]= new string[2];
                        cmds[2][0][0] = "method";
                        cmds[2][0][1] = "set_focus";
                        cmds[2][1]= new string[2];
                        cmds[2][1][0] = "login";
                        cmds[2][1][1] = PluginClass.Institution;
                        cmds[2][2]= new string[2];
                        cmds[2][2][0] = "object";
                        cmds[2][2][1] = "administration";
                        cmds[3][0]= new string[2];
                        cmds[3][0][0] = "method";
                        cmds[3][0][1] = "delete_mapping";
                        cmds[3][1]= new string[2];
                        cmds[3][1][0] = "id";
                        cmds[3][1][1] = Id.ToString();
                        
                        WebServiceCallerClass WebServiceCaller = new WebServiceCallerClass();
                        // The caller's result must be a Hashtable; any failure in the cast or the
                        // call ends in the catch block below.
                        Response = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WebServiceCaller.RequestFunctionFromWebServiceResultObject(cmds));
                        // Equals(true) holds only when "result" is a boxed boolean true. The
                        // string results "RETRY", "ERROR" and "FATAL" are handled in the else
                        // branch.
                        if((bool)Response.GetParameterValueFromHashTable("result").Equals(true))
                        {
                            // The local copy is pruned by id. Indexing backward keeps removal
                            // from skipping entries.
                            for(int i=WebweaverUserClass.MappingArrayList.Count-1;i>=0;i--)
                            {
                                MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                                if(MappingEntry.Id==Id) WebweaverUserClass.MappingArrayList.RemoveAt(i);
                            }
                            
                            // Both lists are rebuilt for the selected role. Sorted is not set
                            // again here, but once a ListBox has Sorted set to true it keeps added
                            // items in order.
                            MappingListBox.Items.Clear();
                            MappingBListBox.Items.Clear();
                            MappingListBox.SelectedIndex=-1;
                            MappingBListBox.SelectedIndex=-1;
                            
                            int RoleId=0;
                            for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                            {
                                RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                                if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) RoleId = RoleEntry.RoleId;
                            }
                            for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                            {
                                MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                                if(MappingEntry.Type.Equals(RoleId))
                                {
                                    if(MappingEntry.SubType.Equals(1)) 
                                    {
                                        MappingListBox.Items.Add(MappingEntry.Name);
                                    }
                                    if(MappingEntry.SubType.Equals(2))
                                    {
                                        MappingBListBox.Items.Add(MappingEntry.Name);
                                    }
                                }
                            }
                            
                            EraseMappingButton.Enabled=false;
                            ChangeMappingButton.Enabled=false;
                        }
                        else
                        {
                            if(Response.GetParameterValueFromHashTable("result").Equals("RETRY"))
                            {
                                // RETRY runs the whole handler again with the same selection, so
                                // the user is asked to confirm a second time before the command is
                                // resent.
                                EraseMappingButtonClick(sender,e);
                            }
                            if(Response.GetParameterValueFromHashTable("result").Equals("ERROR"))
                            {
                                // ERROR and FATAL are handled the same way: the server's error key
                                // is turned into a message, the status bar returns to the ready
                                // text, and the lists stay as they were.
                                Cursor.Current = Cursors.Arrow;
                                string Message = (String)Response.GetParameterValueFromHashTable("error");
                                MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Message),Res.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // A dialog result of None keeps the form from closing because of
                                // this failure.
                                this.DialogResult = DialogResult.None;
                                PluginClass.AdminForm.MainStatusBar.Text=Res.GetString("Admin.Ready.Text");
                                PluginClass.AdminForm.MainStatusStrip.Refresh();
                                return;
                            }
                            if(Response.GetParameterValueFromHashTable("result").Equals("FATAL"))
                            {
                                Cursor.Current = Cursors.Arrow;
                                string Message = (String)Response.GetParameterValueFromHashTable("error");
                                MessageBox.Show(WebweaverErrorMessagesClass.GetErrorMessage(Message),Res.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
                                this.DialogResult = DialogResult.None;
                                PluginClass.AdminForm.MainStatusBar.Text=Res.GetString("Admin.Ready.Text");
                                PluginClass.AdminForm.MainStatusStrip.Refresh();
                                return;
                            }
                        }
                   }
                    catch (Exception)
                    {
                        // Every exception in building the commands, calling the service or reading
                        // the response shows the generic connection failure message from
                        // MainForm's resources, and returns without touching the lists.
                        ResourceManager Resources = new ResourceManager(typeof(MainForm));
                        MessageBox.Show(Resources.GetString("Admin.ConnectionFailure.Text"),Resources.GetString("Admin.ConnectionFailure.Title"),MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PluginClass.AdminForm.MainStatusStrip.Refresh();
                        return;
                    }
                }
            }
        }

        // Mapping ändern
        private void ChangeMappingButtonClick(object sender, System.EventArgs e)
        {
            WebweaverResourcesClass Res = new WebweaverResourcesClass(typeof(MainForm));
            if(MainForm.AdminRightInActualInstitution.Equals("admin"))
            {
                MessageBox.Show(Res.GetString("Admin.NotCorrectRightForFunction.Text"),Res.GetString("Admin.NotCorrectRightForFunction.Title"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                int Id = 0;
                // SubType starts at 1 and is set explicitly in each branch before it is passed to
                // ChangeMappingForm.
                int SubType = 1;
                ChangeMappingForm AMForm=null;
                int MappingRoleId = 0;
                for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                {
                    RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                    if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) MappingRoleId = RoleEntry.RoleId;
                }

                if(MappingTabControl.SelectedTab.Equals(MappingATabPage))
                {
                    SubType=1;
                    // This lookup matches by name, SubType and role. If a name appears in several
                    // such entries, the last match in MappingArrayList gives the id.
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingListBox.SelectedItem.ToString().Equals(MappingEntry.Name)&&MappingEntry.SubType.Equals(1)&&MappingEntry.Type.Equals(MappingRoleId))  Id = MappingEntry.Id;
                    }
                    
                    // The dialog gets the displayed name, the id found above and the subtype of
                    // the visible tab.
                    AMForm = new ChangeMappingForm(MappingListBox.SelectedItem.ToString(),Id,SubType);
                }
                else
                {
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingBListBox.SelectedItem.ToString().Equals(MappingEntry.Name)&&MappingEntry.SubType.Equals(2)&&MappingEntry.Type.Equals(MappingRoleId))  Id = MappingEntry.Id;
                    }
                    SubType=2;
                    AMForm = new ChangeMappingForm(MappingBListBox.SelectedItem.ToString(),Id,SubType);
                }
                
                // On OK both lists are refilled for the selected role and sorted, and the buttons
                // are disabled again because the rebuild drops the selection.
                if(AMForm.ShowDialog().Equals(DialogResult.OK))
                { 
                    MappingListBox.Items.Clear();
                    MappingBListBox.Items.Clear();
                    MappingListBox.SelectedIndex=-1;
                    MappingBListBox.SelectedIndex=-1;
                    int RoleId = 0;
                    for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
                    {
                        RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                        if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) RoleId = RoleEntry.RoleId;
                    }
                    for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
                    {
                        MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                        if(MappingEntry.Type.Equals(RoleId))
                        {
                            if(MappingEntry.SubType.Equals(1)) 
                            {
                                MappingListBox.Items.Add(MappingEntry.Name);
                            }
                            if(MappingEntry.SubType.Equals(2))
                            {
                                MappingBListBox.Items.Add(MappingEntry.Name);
                            }
                        }
                    }
                    MappingListBox.Sorted=true;
                    MappingBListBox.Sorted=true;
                    
                    EraseMappingButton.Enabled=false;
                    ChangeMappingButton.Enabled=false;
                }
                // Disposed whatever the result, because ShowDialog does not dispose the form on
                // close.
                AMForm.Dispose();
            }
        }

        /// <summary>
        /// OKButton also has DialogResult OK and is both the accept and the cancel button, so Enter
        /// and Escape close the form as well.
        /// </summary>
        private void OKButtonClick(object sender, System.EventArgs e)
        {
            this.Close();        
        }


        /// <summary>
        /// Fills both lists for the newly selected role. Example: if the role has RoleId 3, a
        /// mapping with Type 3 and SubType 1 goes to the first list and one with SubType 2 to the
        /// second. Mappings of other roles, or with any other SubType, appear in neither list.
        /// </summary>
        private void RoleComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            MappingListBox.Items.Clear();
            MappingBListBox.Items.Clear();
            MappingListBox.SelectedIndex=-1;
            int RoleId=0;
            for(int i=0;i<=WebweaverUserClass.RoleArrayList.Count-1;i++)
            {
                RoleEntryClass RoleEntry = (RoleEntryClass)WebweaverUserClass.RoleArrayList[i];
                if(RoleComboBox.SelectedItem.ToString().Equals(RoleEntry.RoleName)) RoleId = RoleEntry.RoleId;
            }
            // Type is compared with the role id, so Type is what ties a mapping to a role here. If
            // no role name matched, RoleId stays 0 and mappings with Type 0 are listed.
            for(int i=0;i<=WebweaverUserClass.MappingArrayList.Count-1;i++)
            {
                MappingEntryClass MappingEntry = (MappingEntryClass) WebweaverUserClass.MappingArrayList[i];
                if(MappingEntry.Type.Equals(RoleId))
                {
                    if(MappingEntry.SubType.Equals(1)) 
                    {
                        MappingListBox.Items.Add(MappingEntry.Name);
                    }
                    if(MappingEntry.SubType.Equals(2))
                    {
                        MappingBListBox.Items.Add(MappingEntry.Name);
                    }
                }
            }
            // Setting Sorted orders the names alphabetically and keeps later additions in order.
            MappingListBox.Sorted=true;
            MappingBListBox.Sorted=true;
            
            // Clearing the lists removes any selection, so change and erase are disabled until a
            // new item is picked.
            EraseMappingButton.Enabled=false;
            ChangeMappingButton.Enabled=false;
        }

        // aktiviert ändern und löschen buttons abhängig von den selektierten
        // listbox einträgen
        private void MappingListBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tab index 0 pairs with MappingListBox and index 1 with MappingBListBox, so a
            // selection event from the hidden tab's list does not enable the buttons.
            if(MappingTabControl.SelectedIndex.Equals(0))
            {
                if(this.MappingListBox.SelectedIndex>=0)
                {
                    this.EraseMappingButton.Enabled=true;
                    this.ChangeMappingButton.Enabled=true;
                }
            }
            if(MappingTabControl.SelectedIndex.Equals(1))
            {
                if(this.MappingBListBox.SelectedIndex>=0)
                {
                    this.EraseMappingButton.Enabled=true;
                    this.ChangeMappingButton.Enabled=true;
                }
            }
        }

        // deaktiviert ändern und löschen buttons auf abhängigkeit des tabcontrol
        private void MappingControlChanged(object Sender, System.EventArgs EvArgs)
        {
            ChangeMappingButton.Enabled=false;
            EraseMappingButton.Enabled=false;
            this.MappingListBox.SelectedIndex=-1;
            this.MappingBListBox.SelectedIndex=-1;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RoleGroupBox = new System.Windows.Forms.GroupBox();
            this.RoleComboBox = new System.Windows.Forms.ComboBox();
            this.NewMappingButton = new System.Windows.Forms.Button();
            this.EraseMappingButton = new System.Windows.Forms.Button();
            this.ChangeMappingButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.MappingTabControl = new System.Windows.Forms.TabControl();
            this.MappingATabPage = new System.Windows.Forms.TabPage();
            this.MappingListBox = new System.Windows.Forms.ListBox();
            this.MappingBTabPage = new System.Windows.Forms.TabPage();
            this.MappingBListBox = new System.Windows.Forms.ListBox();
            this.RoleGroupBox.SuspendLayout();
            this.MappingTabControl.SuspendLayout();
            this.MappingATabPage.SuspendLayout();
            this.MappingBTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // RoleGroupBox
            // 
            this.RoleGroupBox.Controls.Add(this.RoleComboBox);
            this.RoleGroupBox.Location = new System.Drawing.Point(12, 12);
            this.RoleGroupBox.Name = "RoleGroupBox";
            this.RoleGroupBox.Size = new System.Drawing.Size(336, 70);
            this.RoleGroupBox.TabIndex = 5;
            this.RoleGroupBox.TabStop = false;
            // 
            // RoleComboBox
            // 
            this.RoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RoleComboBox.FormattingEnabled = true;
            this.RoleComboBox.Location = new System.Drawing.Point(37, 28);
            this.RoleComboBox.Name = "RoleComboBox";
            this.RoleComboBox.Size = new System.Drawing.Size(256, 21);
            this.RoleComboBox.TabIndex = 0;
            this.RoleComboBox.SelectedIndexChanged += new System.EventHandler(this.RoleComboBoxSelectedIndexChanged);
            // 
            // NewMappingButton
            // 
            this.NewMappingButton.Location = new System.Drawing.Point(262, 110);
            this.NewMappingButton.Name = "NewMappingButton";
            this.NewMappingButton.Size = new System.Drawing.Size(86, 23);
            this.NewMappingButton.TabIndex = 3;
            this.NewMappingButton.UseVisualStyleBackColor = true;
            this.NewMappingButton.Click += new System.EventHandler(this.NewMappingButtonClick);
            // 
            // EraseMappingButton
            // 
            this.EraseMappingButton.Location = new System.Drawing.Point(262, 192);
            this.EraseMappingButton.Name = "EraseMappingButton";
            this.EraseMappingButton.Size = new System.Drawing.Size(86, 23);
            this.EraseMappingButton.TabIndex = 2;
            this.EraseMappingButton.UseVisualStyleBackColor = true;
            this.EraseMappingButton.Click += new System.EventHandler(this.EraseMappingButtonClick);
            // 
            // ChangeMappingButton
            // 
            this.ChangeMappingButton.Location = new System.Drawing.Point(262, 150);
            this.ChangeMappingButton.Name = "ChangeMappingButton";
            this.ChangeMappingButton.Size = new System.Drawing.Size(86, 23);
            this.ChangeMappingButton.TabIndex = 1;
            this.ChangeMappingButton.UseVisualStyleBackColor = true;
            this.ChangeMappingButton.Click += new System.EventHandler(this.ChangeMappingButtonClick);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(146, 236);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(78, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // MappingTabControl
            // 
            this.MappingTabControl.Controls.Add(this.MappingATabPage);
            this.MappingTabControl.Controls.Add(this.MappingBTabPage);
            this.MappingTabControl.Location = new System.Drawing.Point(12, 88);
            this.MappingTabControl.Name = "MappingTabControl";
            this.MappingTabControl.SelectedIndex = 0;
            this.MappingTabControl.Size = new System.Drawing.Size(244, 127);
            this.MappingTabControl.TabIndex = 6;
            // 
            // MappingATabPage
            // 
            this.MappingATabPage.Controls.Add(this.MappingListBox);
            this.MappingATabPage.Location = new System.Drawing.Point(4, 22);
            this.MappingATabPage.Name = "MappingATabPage";
            this.MappingATabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MappingATabPage.Size = new System.Drawing.Size(236, 101);
            this.MappingATabPage.TabIndex = 0;
            this.MappingATabPage.Text = "tabPage1";
            this.MappingATabPage.UseVisualStyleBackColor = true;
            // 
            // MappingListBox
            // 
            this.MappingListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MappingListBox.FormattingEnabled = true;
            this.MappingListBox.Location = new System.Drawing.Point(3, 3);
            this.MappingListBox.Name = "MappingListBox";
            this.MappingListBox.Size = new System.Drawing.Size(230, 95);
            this.MappingListBox.TabIndex = 0;
            // 
            // MappingBTabPage
            // 
            this.MappingBTabPage.Controls.Add(this.MappingBListBox);
            this.MappingBTabPage.Location = new System.Drawing.Point(4, 22);
            this.MappingBTabPage.Name = "MappingBTabPage";
            this.MappingBTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MappingBTabPage.Size = new System.Drawing.Size(236, 101);
            this.MappingBTabPage.TabIndex = 1;
            this.MappingBTabPage.Text = "tabPage2";
            this.MappingBTabPage.UseVisualStyleBackColor = true;
            // 
            // MappingBListBox
            // 
            this.MappingBListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MappingBListBox.FormattingEnabled = true;
            this.MappingBListBox.Location = new System.Drawing.Point(3, 3);
            this.MappingBListBox.Name = "MappingBListBox";
            this.MappingBListBox.Size = new System.Drawing.Size(230, 95);
            this.MappingBListBox.TabIndex = 0;
            // 
            // ManageMappingForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(364, 277);
            this.Controls.Add(this.MappingTabControl);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ChangeMappingButton);
            this.Controls.Add(this.EraseMappingButton);
            this.Controls.Add(this.NewMappingButton);
            this.Controls.Add(this.RoleGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageMappingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.RoleGroupBox.ResumeLayout(false);
            this.MappingTabControl.ResumeLayout(false);
            this.MappingATabPage.ResumeLayout(false);
            this.MappingBTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
