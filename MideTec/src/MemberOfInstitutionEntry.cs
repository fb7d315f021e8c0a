/*
 * Describes one member by login, full name, type, a rights flag and two lists of rights.
 */
using System;
using System.Collections.Generic;
namespace MideTec
{
	public class MemberOfInstitutionEntry

	{
		
		
		#region Public Properties


		public bool UseReducedRights {
			get; set;
		}
		public int Type {
			get; set;
		}

		public string FullName {
			get; set;
		}

		public string Login {
			get; set;
		}

		public List<string> MemberRights {
			get; set;
		}
		public List<string> BaseRights {
			get; set;
		}
		#endregion Public Properties

		/// <summary>
		/// A full name "A B" with login "ab" gives "A B (ab)".
		/// </summary>
		public override string ToString()
		{
			return FullName + " (" + Login + ")";
		}
	}
}
