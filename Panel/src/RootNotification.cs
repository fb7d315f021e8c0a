/*
 * Notification settings for one login: the users to notify, plus an upload flag where 1 means on.
 */
using System.Collections.Generic;
using MideTec;

namespace Panel
{
	public class RootNotification
	{
		public int uploadNotificationForMe = 0;
		public string login = string.Empty;
		public List<NotificationUser> notificationList = new List<NotificationUser>();
		
		public RootNotification()
		{
		}
	}
}
