/*
 * Plain data holders for a user's login statistics and creation record. The constructor starts the
 * membership list empty rather than null.
 */
using System;
using System.Collections;

namespace AdminClient
{
	public class UserInformationClass
	{
		public string Login;
		public long TotalLogins;
		public TimeSpan DurationTime;
		public ArrayList UserMemberShipList = null;
		/// <summary>
		/// Both dates start at DateTime's default value until filled in.
		/// </summary>
		public DateTime FirstLoginDate = new DateTime();
		public DateTime LastLoginDate = new DateTime();
		public UserCreationInformationClass CreationInformation = new UserCreationInformationClass();
		public UserInformationClass()
		{
			UserMemberShipList = new ArrayList();
		}
	}

	public class UserCreationInformationClass
	{
		public string Login;
		public string Name;
		public int RoleId;
		public DateTime CreationTime;
	}
}
