namespace Quickmessenger
{
	/// <summary>
	/// A received quick message, with its optional file (a session file of the reader).
	/// </summary>
	public class QuickMessage : MessageClass
	{
		public string MessageFile;
		public string MessageFileID;
		public string MessageFileText;
		public long MessageFileSize;

		public override string ToString()
		{
			return MessageFileText;
		}
	}
}
