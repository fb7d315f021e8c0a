/*
 * Plain data holder for one person's role id, names, login and password; the constructor creates
 * LusdClass, so that property is not null after construction.
 */
using System.Windows.Forms;

using PriveTix;
using MideTec;

namespace AdminClient {
    public class SynchronizeElementPassword {

        public int RoleId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }

        public LusdClasses LusdClass { get; set; }

        public SynchronizeElementPassword() {
            LusdClass = new LusdClasses();
        }
    }
}
