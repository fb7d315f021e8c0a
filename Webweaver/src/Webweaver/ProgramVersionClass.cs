namespace Webweaver
{
    /// <summary>
    /// Beschreibung für ProgramVersionClass.
    /// </summary>
    public class ProgramVersionClass
    {
    public ProgramVersionClass()
		{
		}
    /// <summary>
    /// Program name, internal name and version numbers of this client are kept here as static
    /// fields.
    /// </summary>
    public static string WebweaverProgramName = "WebWeaver Desktop";//Name des Webweaverdesktops
    	public static string InternalName = "W23D"; //Interner Name
        /// <summary>
        /// Fixed version data of this build.
        /// </summary>
        public static string ProgramVersion = "4.0.0";//Programmversion des Webweaverclients
        public static int UpdateVersion = 0;//Updateversion des Webweaverclients
        public static int BetaVersion = 0;//Betaversion des Webweaverclients
    }
}
