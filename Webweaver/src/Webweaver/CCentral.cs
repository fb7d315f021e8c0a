/*
 * Returns the directory of the file the executing assembly was loaded from; the autostart code
 * uses it to build the registered program path.
 */
using System.Reflection;
using System.IO;

namespace Webweaver
{
    /// <summary>
    /// Verwaltung allgemeiner Funktionen und Daten
    /// </summary>
    public class CCentral
    {	
        public static string ApplicationPath
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }
	}
}
