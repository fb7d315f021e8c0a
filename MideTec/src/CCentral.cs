/*
 * Gives the folder that holds the executing assembly's file, used as the application directory.
 */
using System.Reflection;
using System.IO;

namespace MideTec
{
    public class CCentral
    {
        public static string ApplicationPath => Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
    }
}
