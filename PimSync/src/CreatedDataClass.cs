/*
 * Plain data holder for a creator's login, name, numeric role and date, without logic.
 */
using System;

namespace PimSync {
	public class CreatedDataClass {
		public string CreatedLogin;
		public string CreatedName;
		public int CreatedRole;
		public DateTime CreatedDate;
	}
}
