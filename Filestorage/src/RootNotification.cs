/*
 * Holds a login, an upload-notification flag and a list of NotificationUser entries, all starting
 * non-null.
 */
using System.Collections.Generic;
using MideTec;

namespace Filestorage
{
    public class RootNotification
    {
        public bool UploadNotificationForMe { get; set; }
        public string Login { get; set; }

        public List<NotificationUser> NotificationList { get; set; }

        /// <summary>
        /// Starting Login empty and the list allocated lets callers read or append without null
        /// checks.
        /// </summary>
        public RootNotification()
        {
            Login = string.Empty;
            NotificationList = new List<NotificationUser>();
        }
    }
}
