/*
 * Asks whether the sync database should be generated automatically and for which object kinds. The
 * constructor replaces the designer texts with localized strings. The public radio button and
 * check boxes, together with DialogResult, carry the choice back to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Webweaver;

namespace PimSync
{
	public partial class GenerateDatabaseForm : Form
	{
		public GenerateDatabaseForm()
		{
			InitializeComponent();
			// The localized texts are applied after InitializeComponent, because the controls must
			// exist before their Text can be overwritten.
			WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(PimSync.GenerateDatabaseForm));
			this.MainLabel.Text = resources.GetString("PimSync.GenerateDatabaseForm.MainLabel.Text");
			this.NoDatabaseGenerationRadioButton.Text = resources.GetString("PimSync.GenerateDatabaseForm.NoDatabaseGenerationRadioButton.Text");
			this.UseAutomaticDatabaseGenerationRadioButton.Text = resources.GetString("PimSync.GenerateDataBaseForm.UseAutomaticDatabaseGenerationRadioButton.Text");
			this.SyncObjectsGroupBox.Text = resources.GetString("PimSync.GenerateDatabaseForm.SyncObjectsGroupBox.Text");
            this.AdressesSyncObjectsCheckBox.Text = resources.GetString("PimSync.GenerateDatabaseForm.AddressesSyncObjectsCheckBox.Text");
            this.CalendarCheckBox.Text = resources.GetString("PimSync.GenerateDatabaseForm.CalendarCheckBox.Text");
            this.NotesCheckBox.Text = resources.GetString("PimSync.GenerateDatabaseForm.NotesCheckBox.Text");
            this.TasksCheckBox.Text = resources.GetString("PimSync.GenerateDatabaseForm.TasksCheckBox.Text");
			this.OKButton.Text = resources.GetString("OKButton.Text");
			this.Text = resources.GetString("PimSync.GenerateDatabaseFormTitle.Text");
		}
		
		void OKButtonClick(object sender, EventArgs e)
		{
			// As a dialog it answers OK only when automatic generation was chosen.
			this.DialogResult = this.UseAutomaticDatabaseGenerationRadioButton.Checked ? DialogResult.OK : DialogResult.Cancel;
			// Hiding rather than closing leaves the form and its public check boxes in place to be
			// read.
			this.Hide();
		}
		
		void UseAutomaticDatabaseGenerationRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// The object-kind group is enabled only while automatic generation is selected.
			// Picking the other radio button unchecks this one, which fires this handler again and
			// disables the group.
			if(this.UseAutomaticDatabaseGenerationRadioButton.Checked.Equals(true)){
				this.SyncObjectsGroupBox.Enabled = true;
			}else{
				this.SyncObjectsGroupBox.Enabled = false;
			}
		}
	}
}
