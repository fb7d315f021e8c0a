using System.Drawing;
using System.IO;

namespace MideTec
{
	public class ImageHandler
	{
		/// <summary>
		/// Loads an image (skin icons) without keeping the file locked; null when the file is missing.
		/// </summary>
		public static Image GetImage(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
		}
	}
}
