/*
 * Dialog for picking two mappings, A and B, for a given role. Each combo box starts with a
 * placeholder entry whose Id is 0, followed by the role's entries from
 * WebweaverUserClass.MappingArrayList. Entries with subtype 1 go to list A and entries with
 * subtype 2 go to list B. On OK, the selected ids are copied into public fields for the caller to
 * read, and the dialog ends with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AdminClient
{
	public partial class ChangeMappingsForSeveralUsersForm : Form
	{
		#region Variablendeklaration
		private ComboBox MappingAComboBox;
		private ComboBox MappingBComboBox;
		private Label MappingALabel;
		private Label MappingBLabel;
		private GroupBox ChangeMappingGroupBox;
		private Label ChangeMappingsLabel;
		private Button DismissButton;
		private Button OKButton;
		/// <summary>
		/// Zero means the placeholder was chosen, because its Id is 0.
		/// </summary>
		public int MappingANumber = 0;
		public int MappingBNumber = 0;
		private int RoleId = 0;
		#endregion

		#region Konstruktor
		public ChangeMappingsForSeveralUsersForm(int Role)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Webweaver.WebweaverResourcesClass ChangeMappingsForSeveralUsersFormResources = new Webweaver.WebweaverResourcesClass(typeof(ChangeMappingsForSeveralUsersForm));

			RoleId = Role;
			MappingALabel.Text = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.MappingALabel.Text");
			MappingBLabel.Text = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.MappingBLabel.Text");
			ChangeMappingsLabel.Text = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.ChangeMappingsForSeveralUsersForm.ChangeMappingsLabel.Text");
			OKButton.Text = ChangeMappingsForSeveralUsersFormResources.GetString("OKButton.Text");
			DismissButton.Text = ChangeMappingsForSeveralUsersFormResources.GetString("DismissButton.Text");
			this.Text = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.ChangeMappingsForSeveralUsersFormTitle.Text");

			// "Keine Zuordnung" soll als leere Zuordnung in den Zuordnung Comboboxes erscheinen
			MappingEntryClass NoMappingA = new MappingEntryClass();
			// Id 0 is what OKButtonClick reports when this entry is selected.
			NoMappingA.Id = 0;
			NoMappingA.Type = RoleId;
			NoMappingA.SubType = 1;
			NoMappingA.Name = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.NoMapping.Text");
			MappingAComboBox.Items.Add(NoMappingA);
			MappingEntryClass NoMappingB = new MappingEntryClass();
			NoMappingB.Id = 0;
			NoMappingB.Type = RoleId;
			NoMappingB.SubType = 2;
			NoMappingB.Name = ChangeMappingsForSeveralUsersFormResources.GetString("Admin.NoMapping.Text");
			MappingBComboBox.Items.Add(NoMappingB);

			// Only entries whose Type equals the role are listed; entries of that role with
			// subtypes other than 1 or 2 appear in neither box.
			for (int LoopCounter = 0; LoopCounter <= WebweaverUserClass.MappingArrayList.Count - 1; LoopCounter++)
			{
				MappingEntryClass Current = (MappingEntryClass)WebweaverUserClass.MappingArrayList[LoopCounter];
				// Wenn die zur Fahne passenden Zuordnungen da sind
				if (Current.Type.Equals(RoleId))
				{
					// In die CB-Liste eintragen
					if (Current.SubType.Equals(1))
					{
						MappingAComboBox.Items.Add(Current);
					}
					if (Current.SubType.Equals(2))
					{
						MappingBComboBox.Items.Add(Current);
					}
				}
			}
			// Default item anzeigen
			MappingAComboBox.SelectedIndex = 0;
			// Index 0 is always the placeholder, so the preselected choice in both boxes is no
			// mapping.
			MappingBComboBox.SelectedIndex = 0;

			// DropDownList stops free text, so SelectedItem stays one of the added entries.
			MappingAComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			MappingBComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			// Falls es nur die Standardzuordnung (Keine Zuordnung) gibt, die B-Felder ausblenden
			if (MappingBComboBox.Items.Count.Equals(1))
			{
				// A count of 1 means list B holds only the placeholder, so its Id 0 is what OK
				// will report.
				MappingBComboBox.Enabled = false;
				MappingBLabel.Enabled = false;
			}
		}
		#endregion

		#region Controlroutines

		#region Zuordnung OK
		private void OKButtonClick(object sender, System.EventArgs e)
		{
			MappingEntryClass MappingA = (MappingEntryClass)MappingAComboBox.SelectedItem;
			MappingANumber = MappingA.Id;
			MappingEntryClass MappingB = (MappingEntryClass)MappingBComboBox.SelectedItem;
			MappingBNumber = MappingB.Id;
			// Setting DialogResult also ends a modal ShowDialog; the form is only hidden, so the
			// caller can still read the two number fields.
			this.Hide();
			DialogResult = DialogResult.OK;
		}
		#endregion

		#endregion
	}
}
