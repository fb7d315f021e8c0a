using System.IO;

namespace MideTec
{
	/// <summary>
	/// Marks a profile as in use: the logged in profile file is held open, so that another start of
	/// the program sees it as locked and offers the other profiles.
	/// </summary>
	public class FileLock
	{
		/// <summary>
		/// Mono keeps the share mode within one process: other programs see the lock of this byte
		/// far behind the end of the file, which hinders no reader (also used by the PIM sync database)
		/// </summary>
		public const long LockedByte = int.MaxValue;

		// the profile file this program holds (not opened again: closing another handle of the file
		// would end the lock of this process)
		private static string lockedPath;

		private FileStream lockedFile;

		/// <summary>
		/// true when the file is held by a FileLock of this or another running program
		/// </summary>
		public static bool IsLocked(string path)
		{
			if (Path.GetFullPath(path) == lockedPath)
			{
				return true;
			}
			try
			{
				using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				{
					file.Lock(LockedByte, 1);
					file.Unlock(LockedByte, 1);
				}
				return false;
			}
			catch (IOException)
			{
				return true;
			}
		}

		/// <summary>
		/// Holds the profile file of the given login open (readable by others) until UnLockFile; one that
		/// another running program holds (a temporary login with its login) stays that program's.
		/// </summary>
		public void LockProfileFile(string username)
		{
			UnLockFile();
			string path = WebweaverConfigurationClass.ConfigFileStorePath + "profiles" + WebweaverResources.directorySeparator + username + ".xml";
			if (File.Exists(path) && !IsLocked(path))
			{
				lockedFile = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
				lockedFile.Lock(LockedByte, 1);
				lockedPath = Path.GetFullPath(path);
			}
		}

		public void UnLockFile()
		{
			if (lockedFile != null)
			{
				lockedFile.Close();
				lockedFile = null;
				lockedPath = null;
			}
		}
	}
}
