/*
 * Pairs a login with a display name, both starting empty rather than null.
 */
namespace PimSync
{
    public class ComboBoxEntry
    {
        public string Login { get; set; }
        public string Name { get; set; }

        public ComboBoxEntry()
        {
            Login = string.Empty;
            Name = string.Empty;
        }

        public override string ToString()
        {
            // Renders as "Name (Login)", so empty fields still give " ()".
            return Name + " (" + Login + ")";
        }
    }
}
