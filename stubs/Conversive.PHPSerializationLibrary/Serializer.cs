// Stand-in for the outside PHP serialization library, which no package registry serves.
// Written from its callers (WebServiceCaller, WebServiceCallerClass): they only create a
// Serializer and call Deserialize on the server's reply text.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Conversive.PHPSerializationLibrary
{
	/// <summary>
	/// Reads PHP-serialized text: N; b:; i:; d:; s:len:"..."; a:n:{key;value;...}.
	/// An array whose keys are exactly 0..n-1 in order becomes an ArrayList, any other a Hashtable.
	/// String lengths count UTF-8 bytes, as PHP writes them.
	/// </summary>
	public class Serializer
	{
		private string text;
		private int pos;

		public object Deserialize(string str)
		{
			text = str;
			pos = 0;
			return ReadValue();
		}

		private object ReadValue()
		{
			char tag = text[pos];
			switch (tag)
			{
				case 'N':
					pos += 2;
					return null;
				case 'b':
					return ReadToken() != "0";
				case 'i':
					return Int32.Parse(ReadToken(), CultureInfo.InvariantCulture);
				case 'd':
					return Double.Parse(ReadToken(), CultureInfo.InvariantCulture);
				case 's':
					return ReadString();
				case 'a':
					return ReadArray();
				default:
					throw new FormatException("Unknown type '" + tag + "' at " + pos);
			}
		}

		// reads "x:value;" and returns value
		private string ReadToken()
		{
			int end = text.IndexOf(';', pos);
			string value = text.Substring(pos + 2, end - pos - 2);
			pos = end + 1;
			return value;
		}

		private string ReadString()
		{
			int colon = text.IndexOf(':', pos + 2);
			int length = Int32.Parse(text.Substring(pos + 2, colon - pos - 2), CultureInfo.InvariantCulture);
			int start = colon + 2;
			int end = start;
			int bytes = 0;
			while (bytes < length)
			{
				if (Char.IsHighSurrogate(text[end]))
				{
					bytes += 4;
					end += 2;
				}
				else
				{
					bytes += Encoding.UTF8.GetByteCount(text.Substring(end, 1));
					end++;
				}
			}
			pos = end + 2;
			return text.Substring(start, end - start);
		}

		private object ReadArray()
		{
			int colon = text.IndexOf(':', pos + 2);
			int count = Int32.Parse(text.Substring(pos + 2, colon - pos - 2), CultureInfo.InvariantCulture);
			pos = colon + 2;
			ArrayList keys = new ArrayList();
			ArrayList values = new ArrayList();
			bool isList = true;
			for (int i = 0; i < count; i++)
			{
				object key = ReadValue();
				keys.Add(key);
				values.Add(ReadValue());
				if (!(key is int) || (int)key != i)
				{
					isList = false;
				}
			}
			pos++;
			if (pos < text.Length && text[pos] == ';')
			{
				pos++;
			}
			if (isList)
			{
				return values;
			}
			Hashtable table = new Hashtable();
			for (int i = 0; i < count; i++)
			{
				table[keys[i]] = values[i];
			}
			return table;
		}
	}
}
