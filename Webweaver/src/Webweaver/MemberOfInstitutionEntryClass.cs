using System;
using System.Collections;

namespace Webweaver
{
	/// <summary>
	/// Container für einzelne Einträge in der Mitgliederliste einr Institution auf dem Server
	/// </summary>
	public class MemberOfInstitutionEntryClass
	{
		public string Login;
		public string FullName;
		/// <summary>
		/// One entry of the member list of an institution; Type and rights are passed through as
		/// given.
		/// </summary>
		public int Type;
		public ArrayList MemberRights;
		public ArrayList BaseRights;
		public MemberOfInstitutionEntryClass()
		{}
		/// <summary>
		/// Shown as "FullName ( Login)", e.g. "Ann Lee ( alee)".
		/// </summary>
		public override string ToString()
		{
			return FullName + " ( " + Login + ")";
		}
	}
}
