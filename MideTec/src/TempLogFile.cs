/*
 * Writes text to one fixed file in the temp folder and can delete that file; the path is built
 * once, when the class first loads.
 */
using System;
using System.Diagnostics;

namespace MideTec
{
	
	
	public class TempLogFile
	{
		public TempLogFile ()
		{
		}
		public static void RemoveOldTempLogFile()
		{
			if (System.IO.File.Exists(ww23dFilePath)) System.IO.File.Delete(ww23dFilePath);
		}
		
		public static bool WriteToFile(string input)
		{
			try
			{
				// No line break is added between writes, so each input must bring its own.
				if (System.IO.File.Exists(ww23dFilePath)) System.IO.File.AppendAllText(ww23dFilePath, input);
				else System.IO.File.WriteAllText(ww23dFilePath, input);
				return true;
			}
			catch (Exception e)
			{
				
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
			}
			return false;
		}
		private static string ww23dFilePath = System.IO.Path.GetTempPath() + WebweaverResources.directorySeparator + "ww23d.txt";
	}
}
