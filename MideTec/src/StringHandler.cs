using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace MideTec
{
	/// <summary>
	/// Text helpers shared by the modules.
	/// </summary>
	public static class StringHandler
	{
		/// <summary>
		/// Replaces every line break (\r\n, \n, \r) by the given text, e.g. Environment.NewLine for
		/// showing server text in a text box, or " " for sending a one-line description.
		/// </summary>
		public static string ReplaceNewline(this string text, string replacement)
		{
			return (text ?? string.Empty).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", replacement);
		}

		/// <summary>
		/// Joins rights as the server takes them: "files_read,files_write".
		/// </summary>
		public static string BuildRightString(List<string> rights)
		{
			return string.Join(",", rights);
		}

		/// <summary>
		/// Makes a login part out of a name: lower case, umlauts written out, accents dropped,
		/// spaces replaced by replaceSpace, only a-z, 0-9, '.', '-' and '_' kept.
		/// </summary>
		public static string NormaliseString(string text, string replaceSpace)
		{
			string lowerText = text.Trim().ToLower().Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("ß", "ss");
			StringBuilder result = new StringBuilder();
			foreach (char c in lowerText.Normalize(NormalizationForm.FormD))
			{
				if (c == ' ')
				{
					result.Append(replaceSpace);
				}
				else if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '_')
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// true when the whole text is an e-mail address (pattern of the old import dialog).
		/// </summary>
		public static bool IsEmail(string text)
		{
			return Regex.Match(text, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z").Success;
		}

		/// <summary>
		/// "label: 1,50 MB" - the size in bytes, KB, MB or GB; without label only the size.
		/// </summary>
		public static string GetSizeLabel(string label, long size)
		{
			string sizeText;
			if (size < 1024)
			{
				sizeText = size.ToString() + " " + WebweaverResources.GetString("Filestorage.Bytes.Text");
			}
			else if (size < 1024 * 1024)
			{
				sizeText = string.Format("{0:f}", size / 1024d) + " " + WebweaverResources.GetString("Filestorage.KiloBytes.Text");
			}
			else if (size < 1024 * 1024 * 1024)
			{
				sizeText = string.Format("{0:f}", size / 1024d / 1024d) + " " + WebweaverResources.GetString("Filestorage.MegaBytes.Text");
			}
			else
			{
				sizeText = string.Format("{0:f}", size / 1024d / 1024d / 1024d) + " " + WebweaverResources.GetString("Filestorage.GigaBytes.Text");
			}
			return string.IsNullOrEmpty(label) ? sizeText : label + ": " + sizeText;
		}
	}
}
