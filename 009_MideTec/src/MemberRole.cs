namespace MideTec
{
	/// <summary>
	/// Role numbers (user "type") of the server that the modules test for.
	/// </summary>
	public enum MemberRole
	{
		Teacher = 0,
		Student = 1,
		Institution = 16
	}
}
