/*
 * Holds a user's login and name for a combo box list, displayed as "Name (Login)".
 */
namespace PimSync {
    using System.Windows.Forms;

    public class NotesComboBoxEntryClass {

        public string Login;
        public string Name;

        public NotesComboBoxEntryClass() {
        }

        public override string ToString() {
            return Name + " (" + Login + ")";
        }
    }
}
