/*
 * Lists the user tables of an open ODBC or OLE DB connection in a drop-down so the caller can pick
 * one. Each constructor fetches the names through its own helper, fills the combo box, preselects
 * the first entry and translates the texts. The caller reads the public TableComboBox after the
 * dialog closes; the OK and Cancel results come from the button settings, not from code here.
 */
#region Using Directives

using System.Data.Odbc;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;
using MideTec;

#endregion
namespace AdminClient
{
	/// <summary>
	/// Formular zur Auswahl der ODBC Tabellen oder Datenbankdateien.
	/// </summary>
	public partial class SelectODBCTable : Form
	{
        /// <summary>
        /// Konstruktor zum Hinzufügen von ODBC Connection Strings.
        /// </summary>
        /// <param name="odbcConn">Die ODBC Databank, deren Inhalt man den Tabellen nach entnehmen will.</param>
		public SelectODBCTable(OdbcConnection odbcConn)
		{
			this.InitializeComponent();
			// Names are added in the order the helper returns them; nothing here sorts or removes
			// duplicates.
			List<string> tableNamesArrList = MDBDataBase.GetUserTableNamesOfODBCConnection(odbcConn);
			for (int i = 0; i < tableNamesArrList.Count; i++)
			{
				this.TableComboBox.Items.Add(tableNamesArrList[i]);
			}
			// With no tables the box stays empty, SelectedIndex stays -1 and SelectedItem is null
			// if the user still presses OK.
			if (TableComboBox.Items.Count > 0)
			{
				this.TableComboBox.SelectedIndex = 0;
			}
			// DropDownList lets the user choose only a listed name, never type free text.
			this.TableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;	
			// 
			// Texte übersetzen
			this.Text = WebweaverResources.GetString("Admin.SelectODBCTableFormTitle.Text");
			this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
			this.SelectODBCTableLabel.Text = WebweaverResources.GetString("Admin.SelectODBCTableForm.SelectODBCTableLabel.Text"); 
			// The colon is appended to the translated text, so the resource string itself carries
			// none.
			this.TableNameLabel.Text = WebweaverResources.GetString("Admin.SelectODBCTableForm.TableNameLabel.Text") + ":"; 
        }
        /// <summary>
        /// Konstruktor für OleDB Connection Strings.
        /// </summary>
        /// <param name="oleDBConn">Die OleDBConnection die akltiv ist.</param>
        public SelectODBCTable(OleDbConnection oleDBConn)
        {
            this.InitializeComponent();
            // Same steps as the ODBC constructor but through the MdbOldb helper; a change to one
            // constructor usually belongs in both.
            List<string> tableNamesArrList = MdbOldb.GetUserTableNamesOfODBCConnection(oleDBConn);
            for (int i = 0; i < tableNamesArrList.Count; i++)
            {
                this.TableComboBox.Items.Add(tableNamesArrList[i]);
            }
            if (TableComboBox.Items.Count > 0)
            {
                this.TableComboBox.SelectedIndex = 0;
            }
            this.TableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // Texte übersetzen
            this.Text = WebweaverResources.GetString("Admin.SelectODBCTableFormTitle.Text");
            this.OKButton.Text = WebweaverResources.GetString("OKButton.Text");
            this.DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.SelectODBCTableLabel.Text = WebweaverResources.GetString("Admin.SelectODBCTableForm.SelectODBCTableLabel.Text");
            this.TableNameLabel.Text = WebweaverResources.GetString("Admin.SelectODBCTableForm.TableNameLabel.Text") + ":";
        }
	}
}
