/*
 * Holds login statistics for one user: login count, first and last login dates, duration,
 * memberships and creation details.
 */
using System;
using System.Collections.Generic;

using MideTec;

namespace AdminClient
{
	/// <summary>
	/// Description of UserInformation.
	/// </summary>
	public class UserInformation
	{
		public long TotalLogins
		{
			get;
			set;
		}
		
		public string Login
		{
			get;
			set;
		}
		
		public DateTime FirstLoginDate
		{
			get;
			set;
		}
		
		public DateTime LastLoginDate
		{
			get;
			set;
		}
		
		public List<UserMembershipEntry> UserMemberShipList
		{
			get;
			set;
		}
		
		public TimeSpan DurationTime
		{
			get;
			set;
		}
		
		public UserCreationInformation CreationInformation
		{
			get;
			set;
		}
		
		/// <summary>
		/// The list and creation details start as empty instances rather than null; new DateTime()
		/// is DateTime.MinValue.
		/// </summary>
		public UserInformation()
		{
			//initialize class properties
			FirstLoginDate = new DateTime();
			LastLoginDate = new DateTime();
			UserMemberShipList = new List<UserMembershipEntry>();
			CreationInformation = new UserCreationInformation();
		}
	}
}
