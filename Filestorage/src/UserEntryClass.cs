/*
 * Plain data record holding a login, name, role id and date.
 */
namespace Filestorage
{
    using System;
    using System.Runtime.CompilerServices;

    public class UserEntryClass
    {
        public System.DateTime Date;
        public string Login;
        public string Name;
        public int RoleId;
    }
}
