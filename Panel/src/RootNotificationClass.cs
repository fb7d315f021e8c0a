/*
 * Plain data holder pairing a login and an integer, both starting empty or zero, with a
 * notification list.
 */
namespace Panel
{
    public class RootNotificationClass
    {
        public string Login = "";
        public int UploadNotificationForMe = 0;
        /// <summary>
        /// ArrayList is untyped, so callers must cast each item they read back.
        /// </summary>
        public System.Collections.ArrayList NotificationList = new System.Collections.ArrayList();

        public RootNotificationClass()
        {
        }
    }
}
