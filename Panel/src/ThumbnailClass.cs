using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;

namespace Panel
{
	/// <summary>
	/// Miniatures sent along with an upload (miniature_data): the bytes of a small JPEG or PNG
	/// picture of the file, or null when none can be made.
	/// </summary>
	public class ThumbnailClass
	{
		/// <summary>
		/// Longest side of a miniature in pixels.
		/// </summary>
		public static int MiniatureSize = 128;

		public static byte[] CreateThumbnailForJPG(string FilePath)
		{
			return CreateThumbnailForImage(FilePath, ImageFormat.Jpeg);
		}

		public static byte[] CreateThumbnailForGIF(string FilePath)
		{
			return CreateThumbnailForImage(FilePath, ImageFormat.Png);
		}

		/// <summary>
		/// OpenDocument files carry their own preview as Thumbnails/thumbnail.png.
		/// </summary>
		public static byte[] CreateThumbnailForOpenDocumentFormat(string FilePath)
		{
			return ReadZipEntry(FilePath, "Thumbnails/thumbnail.png");
		}

		/// <summary>
		/// SMART Notebook files carry their own preview as preview.png.
		/// </summary>
		public static byte[] CreateThumbnailForSmartNotebookFormat(string FilePath)
		{
			return ReadZipEntry(FilePath, "preview.png");
		}

		private static byte[] CreateThumbnailForImage(string FilePath, ImageFormat Format)
		{
			try
			{
				using (Image Picture = Image.FromFile(FilePath))
				{
					double Scale = Math.Min(1.0, (double)MiniatureSize / Math.Max(Picture.Width, Picture.Height));
					int Width = Math.Max(1, (int)(Picture.Width * Scale));
					int Height = Math.Max(1, (int)(Picture.Height * Scale));
					using (Image Miniature = new Bitmap(Picture, Width, Height))
					using (MemoryStream Stream = new MemoryStream())
					{
						Miniature.Save(Stream, Format);
						return Stream.ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				return null;
			}
		}

		private static byte[] ReadZipEntry(string FilePath, string EntryName)
		{
			try
			{
				using (ZipArchive Archive = ZipFile.OpenRead(FilePath))
				{
					ZipArchiveEntry Entry = Archive.GetEntry(EntryName);
					if (Entry == null)
						return null;
					using (Stream EntryStream = Entry.Open())
					using (MemoryStream Stream = new MemoryStream())
					{
						EntryStream.CopyTo(Stream);
						return Stream.ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
				return null;
			}
		}
	}
}
