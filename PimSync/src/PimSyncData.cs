/*
 * Holds a role number, login, name and date, with the login and name starting as empty strings
 * instead of null.
 */
using System;
using System.Windows.Forms;
using MideTec;

namespace PimSync
{
	/// <summary>
	/// Description of PimSyncData.
	/// </summary>
	public class PimSyncData
	{
		public int Role { get; set; }
		
		public string Login { get; set; }
		
		public string Name { get; set; }
		
		public DateTime Date { get; set; }
		
        public PimSyncData()
        {
        	this.Login = string.Empty;
        	this.Name = string.Empty;
        }
        
    }
}
