using System.IO;

namespace MideTec
{
	/// <summary>
	/// Marks a profile as in use: the logged in profile file is held open, so that another start of
	/// the program sees it as locked and offers the other profiles.
	/// </summary>
	public class FileLock
	{
		private FileStream lockedFile;

		/// <summary>
		/// true when the file is held open by a FileLock (it cannot be opened exclusively)
		/// </summary>
		public static bool IsLocked(string path)
		{
			try
			{
				using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
				{
				}
				return false;
			}
			catch (IOException)
			{
				return true;
			}
		}

		/// <summary>
		/// Holds the profile file of the given login open (readable by others) until UnLockFile.
		/// </summary>
		public void LockProfileFile(string username)
		{
			UnLockFile();
			string path = WebweaverConfigurationClass.ConfigFileStorePath + "profiles" + WebweaverResources.directorySeparator + username + ".xml";
			if (File.Exists(path))
			{
				lockedFile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
		}

		public void UnLockFile()
		{
			if (lockedFile != null)
			{
				lockedFile.Close();
				lockedFile = null;
			}
		}
	}
}
