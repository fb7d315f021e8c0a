/*
 * Holds one profile's name, server, user name and password as public strings, each starting empty.
 */
namespace Webweaver
{
    public class ProfileClass
    {
        public string ProfileName = string.Empty;
        public string ServerName = string.Empty;
        public string UserName = string.Empty;
        public string Password = string.Empty;

        public ProfileClass()
        {
        }
    }
}
