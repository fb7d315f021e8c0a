namespace MideTec
{
	/// <summary>
	/// A user who is notified about uploads into a folder or downloads of a file.
	/// </summary>
	public class NotificationUser
	{
		public string Login { get; set; } = "";

		public string FullName { get; set; } = "";

		public int Role { get; set; }

		public override string ToString()
		{
			return FullName + " (" + Login + ")";
		}
	}
}
