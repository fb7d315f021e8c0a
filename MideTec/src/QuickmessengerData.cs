using System.Drawing;

namespace MideTec
{
	/// <summary>
	/// State the messenger's threads and its window share.
	/// </summary>
	public class QuickmessengerData
	{
		public static Font messageFont = null;

		public static bool SendMessageIsInWork { get; set; }

		public static bool GUIChange { get; set; }

		public static bool HasMessageRecieved { get; set; }
	}
}
