/*
 * Holds the program name, internal name and version numbers as static fields.
 */
namespace MideTec
{
	public class ProgramVersion
	{
		public ProgramVersion()
		{
		}
		#region Public Static Fields

		public static int betaVersion = 0;
		public static string internalName = "W23D"; // internal name of Programm
		/// <summary>
		/// Starts empty; WebweaverConfigurationClass joins it with updateVersion once, which gives
		/// ".0" from these defaults.
		/// </summary>
		public static string programVersion = string.Empty;
		public static int updateVersion = 0;
		public static string webweaverProgramName = "WebWeaver Desktop";
		#endregion Public Static Fields
		
	}
}
