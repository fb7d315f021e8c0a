/*
 * Dialog that lets the admin pick one mapping A and one mapping B for a role. The constructor
 * localizes the designer texts, fills both combo boxes with MappingEntry objects of that role from
 * WebweaverUser.MappingList, and preselects the entries whose Id matches the passed ids.
 * OKButtonClick copies the selected Ids into MappingANumber and MappingBNumber and hides the form,
 * so the caller reads the two numbers from the instance after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AdminClient
{
    /// <summary>
    /// Description of ChangeMappingsForSeveralUsersForm.
    /// </summary>
    public class ChangeMappingsForSeveralUsers : System.Windows.Forms.Form
    {
        #region Visual Studio Designer Generated Code...
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox MappingAComboBox;
        private System.Windows.Forms.ComboBox MappingBComboBox;
        private System.Windows.Forms.Label MappingALabel;
        private System.Windows.Forms.Label MappingBLabel;
        private System.Windows.Forms.GroupBox ChangeMappingGroupBox;
        private System.Windows.Forms.Label ChangeMappingsLabel;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with fixed German texts that the constructor overwrites afterwards,
        /// so it must run first. OKButton carries DialogResult OK and is the AcceptButton;
        /// DismissButton carries Cancel and is the CancelButton, so Escape or Dismiss closes the
        /// dialog with Cancel and no handler of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.ChangeMappingsLabel = new System.Windows.Forms.Label();
            this.ChangeMappingGroupBox = new System.Windows.Forms.GroupBox();
            this.MappingBLabel = new System.Windows.Forms.Label();
            this.MappingALabel = new System.Windows.Forms.Label();
            this.MappingBComboBox = new System.Windows.Forms.ComboBox();
            this.MappingAComboBox = new System.Windows.Forms.ComboBox();
            this.ChangeMappingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(49, 159);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(197, 159);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(75, 23);
            this.DismissButton.TabIndex = 1;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            // 
            // ChangeMappingsLabel
            // 
            this.ChangeMappingsLabel.Location = new System.Drawing.Point(12, 9);
            this.ChangeMappingsLabel.Name = "ChangeMappingsLabel";
            this.ChangeMappingsLabel.Size = new System.Drawing.Size(310, 35);
            this.ChangeMappingsLabel.TabIndex = 2;
            this.ChangeMappingsLabel.Text = "Bitte wählen Sie die neuen Zuordnungen aus in die die markierten Mitglieder versch" +
    "oben werden.";
            // 
            // ChangeMappingGroupBox
            // 
            this.ChangeMappingGroupBox.Controls.Add(this.MappingBLabel);
            this.ChangeMappingGroupBox.Controls.Add(this.MappingALabel);
            this.ChangeMappingGroupBox.Controls.Add(this.MappingBComboBox);
            this.ChangeMappingGroupBox.Controls.Add(this.MappingAComboBox);
            this.ChangeMappingGroupBox.Location = new System.Drawing.Point(12, 47);
            this.ChangeMappingGroupBox.Name = "ChangeMappingGroupBox";
            this.ChangeMappingGroupBox.Size = new System.Drawing.Size(310, 95);
            this.ChangeMappingGroupBox.TabIndex = 3;
            this.ChangeMappingGroupBox.TabStop = false;
            // 
            // MappingBLabel
            // 
            this.MappingBLabel.Location = new System.Drawing.Point(6, 52);
            this.MappingBLabel.Name = "MappingBLabel";
            this.MappingBLabel.Size = new System.Drawing.Size(87, 23);
            this.MappingBLabel.TabIndex = 6;
            this.MappingBLabel.Text = "Zuordnung B";
            this.MappingBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingALabel
            // 
            this.MappingALabel.Location = new System.Drawing.Point(6, 19);
            this.MappingALabel.Name = "MappingALabel";
            this.MappingALabel.Size = new System.Drawing.Size(87, 23);
            this.MappingALabel.TabIndex = 5;
            this.MappingALabel.Text = "Zuordnung A";
            this.MappingALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MappingBComboBox
            // 
            this.MappingBComboBox.FormattingEnabled = true;
            this.MappingBComboBox.Location = new System.Drawing.Point(99, 54);
            this.MappingBComboBox.Name = "MappingBComboBox";
            this.MappingBComboBox.Size = new System.Drawing.Size(189, 21);
            this.MappingBComboBox.TabIndex = 4;
            // 
            // MappingAComboBox
            // 
            this.MappingAComboBox.FormattingEnabled = true;
            this.MappingAComboBox.Location = new System.Drawing.Point(99, 19);
            this.MappingAComboBox.Name = "MappingAComboBox";
            this.MappingAComboBox.Size = new System.Drawing.Size(189, 21);
            this.MappingAComboBox.TabIndex = 3;
            // 
            // ChangeMappingsForSeveralUsersForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(334, 201);
            this.Controls.Add(this.ChangeMappingGroupBox);
            this.Controls.Add(this.ChangeMappingsLabel);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeMappingsForSeveralUsersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Neue Zuordnungen auswählen";
            this.ChangeMappingGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Manually Added Code...

        /// <summary>
        /// Set only by OK. The default 0 equals the no-mapping Id, so callers must check
        /// DialogResult rather than these values.
        /// </summary>
        public int MappingANumber { get; set; }
        /// <summary>
        /// Id of the chosen mapping B; it is 0 when list B offers only the no-mapping entry.
        /// </summary>
        public int MappingBNumber { get; set; }

        /// <summary>
        /// roleID selects which mappings are offered by their Type; selectedAMapping and
        /// selectedBMapping are the Ids to preselect.
        /// </summary>
        public ChangeMappingsForSeveralUsers(int roleID, int selectedAMapping, int selectedBMapping)
        {
            InitializeComponent();

            this.MappingALabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.MappingALabel.Text");
            this.MappingBLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.MappingBLabel.Text");
            this.ChangeMappingsLabel.Text = MideTec.WebweaverResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.ChangeMappingsLabel.Text");
            this.OKButton.Text = MideTec.WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = MideTec.WebweaverResources.GetString("DismissButton.Text");
            this.Text = MideTec.WebweaverResources.GetString("Admin.ChangeMappingsForSeveralUsersFormTitle.Text");


            // Id 0 entries mean no mapping and are added first, so index 0 is the fallback.
            // SubType 1 fills list A and SubType 2 fills list B.
            MappingEntry noMappingA = new MappingEntry();

            noMappingA.Id = 0;
            noMappingA.Type = roleID;
            noMappingA.SubType = 1;
            noMappingA.Name = MideTec.WebweaverResources.GetString("Admin.NoMapping.Text");

            this.MappingAComboBox.Items.Add(noMappingA);

            MappingEntry noMappingB = new MappingEntry();

            noMappingB.Id = 0;
            noMappingB.Type = roleID;
            noMappingB.SubType = 2;
            noMappingB.Name = MideTec.WebweaverResources.GetString("Admin.NoMapping.Text");

            this.MappingBComboBox.Items.Add(noMappingB);

            WebweaverUser.GetMappingList();

            // Only mappings of the given role are listed. Subtypes other than 1 and 2 are ignored.
            foreach (MappingEntry currentMapping in WebweaverUser.MappingList.Values)
            {
                if (currentMapping.Type == roleID)
                {
                    if (currentMapping.SubType == 1)
                    {
                        this.MappingAComboBox.Items.Add(currentMapping);
                    }

                    if (currentMapping.SubType == 2)
                    {
                        this.MappingBComboBox.Items.Add(currentMapping);
                    }
                }
            }


            // Keeps the index of the last entry whose Id matches. If none matches, the index stays
            // 0, the no-mapping entry; for example, selectedAMapping 7 with no entry 7 selects
            // index 0.
            int tabIndex = 0;
            // The loop casts every item to MappingEntry, which holds because only MappingEntry
            // objects are added to the box above.
            foreach (MappingEntry entry in MappingAComboBox.Items)
            {
                if (entry.Id == selectedAMapping) tabIndex = MappingAComboBox.Items.IndexOf(entry);
            }

            this.MappingAComboBox.SelectedIndex = tabIndex;
            // Reset so list B does not inherit the index found in list A.
            tabIndex = 0;
            foreach (MappingEntry entry in MappingBComboBox.Items)
            {
                if (entry.Id == selectedBMapping) tabIndex = MappingBComboBox.Items.IndexOf(entry);
            }

            this.MappingBComboBox.SelectedIndex = tabIndex;

            // Each list holds at least the no-mapping entry and has a valid index set above. With
            // typing disabled, SelectedItem is never null in OKButtonClick.
            this.MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            // A count of 1 means only the no-mapping B entry exists, so B is locked at Id 0.
            if (this.MappingBComboBox.Items.Count == 1)
            {
                // Disabling keeps the no-mapping entry selected at index 0, so OKButtonClick
                // reports B as Id 0.
                this.MappingBComboBox.Enabled = false;
                this.MappingBLabel.Enabled = false;
            }
        }

        void OKButtonClick(object sender, EventArgs e)
        {
            // The cast needs every item to be a MappingEntry, which the constructor ensures.
            MappingEntry selectedEntryA = (MappingEntry)this.MappingAComboBox.SelectedItem;
            MappingANumber = selectedEntryA.Id;

            MappingEntry selectedEntryB = (MappingEntry)this.MappingBComboBox.SelectedItem;
            MappingBNumber = selectedEntryB.Id;

            // Hide keeps the instance, so the caller can still read MappingANumber and
            // MappingBNumber.
            this.Hide();
            // On a modal form this ends ShowDialog with OK.
            this.DialogResult = DialogResult.OK;
            // Processes pending window messages, so the hide takes effect before the handler
            // returns.
            Application.DoEvents();
        }

        #endregion
    }
}
