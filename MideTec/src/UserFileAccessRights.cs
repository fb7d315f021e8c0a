using System.IO;

namespace MideTec
{
	/// <summary>
	/// Rights of the current user on a local folder (download target).
	/// </summary>
	public class UserFileAccessRights
	{
		private string path;

		public UserFileAccessRights(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// true when a file can be created in the folder
		/// </summary>
		public bool canWrite()
		{
			try
			{
				using (new FileStream(Path.Combine(path, Path.GetRandomFileName()), FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
				{
				}
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
