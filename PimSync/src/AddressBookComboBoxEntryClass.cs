/*
 * Pairs a login with a name and renders both as one line of text.
 */
namespace PimSync
{
    public class AddressBookComboBoxEntryClass
    {
        public string Login;
        public string Name;

        public AddressBookComboBoxEntryClass()
        {
        }

        public override string ToString()
        {
            // Null fields concatenate as empty text, so Name "Ann" with a null Login gives "Ann
            // ()".
            return (this.Name + " (" + this.Login + ")");
        }
    }
}
