namespace MideTec
{
	/// <summary>
	/// Role numbers (user "type") of the server that the modules test for. The admin module
	/// tests Teacher and Student where a clone gets a moderator and a wiki quota: the numbers of
	/// groups and classes (18, 19), which its older clone dialog names there.
	/// </summary>
	public enum MemberRole
	{
		Teacher = 18,
		Student = 19,
		Institution = 16
	}
}
