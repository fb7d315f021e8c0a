// Stand-in for the groupware server: reads the client's SOAP RPC/encoded requests (multi-ref
// soapenc:Array with href links) and wraps the answers in a SOAP envelope; writes PHP-serialized
// text for the batch replies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace StandInServer
{
	/// <summary>A PHP hash with string keys; keeps the order of insertion.</summary>
	public class Hash : Dictionary<string, object>
	{
	}

	public static class Soap
	{
		const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>Answers one SOAP call: "request" (a batch), "get_responsible_host" or "help".</summary>
		public static string Answer(string body, Functions functions, string userAgent)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(body);
			Dictionary<string, XmlElement> ids = new Dictionary<string, XmlElement>();
			foreach (XmlElement element in document.SelectNodes("//*[@id]"))
			{
				ids[element.GetAttribute("id")] = element;
			}
			XmlElement soapBody = null;
			foreach (XmlElement element in document.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/"))
			{
				soapBody = element;
			}
			XmlElement call = Children(soapBody)[0];
			List<XmlElement> parameters = Children(call);
			string result;
			if (call.LocalName == "request")
			{
				List<Dictionary<string, string>> batch = ReadBatch(Resolve(parameters[0], ids), ids);
				result = Php.Write(functions.Run(batch, userAgent));
			}
			else if (call.LocalName == "get_responsible_host")
			{
				result = functions.ResponsibleHost(parameters.Count > 0 ? Resolve(parameters[0], ids).InnerText : "");
			}
			else
			{
				result = "Stand-in server: call \"request\" with a batch of function calls.";
			}
			return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
				+ "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"" + Xsi + "\""
				+ " SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><SOAP-ENV:Body>"
				+ "<ns1:" + call.LocalName + "Response xmlns:ns1=\"urn:stand-in\"><results xsi:type=\"xsd:string\">"
				+ result.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#13;")
				+ "</results></ns1:" + call.LocalName + "Response></SOAP-ENV:Body></SOAP-ENV:Envelope>";
		}

		/// <summary>
		/// string[][][] -> one dictionary per call. Nil items and pairs are skipped; of two pairs
		/// with the same key the last one wins.
		/// </summary>
		static List<Dictionary<string, string>> ReadBatch(XmlElement batchArray, Dictionary<string, XmlElement> ids)
		{
			List<Dictionary<string, string>> batch = new List<Dictionary<string, string>>();
			foreach (XmlElement callItem in Children(batchArray))
			{
				if (IsNil(callItem))
				{
					continue;
				}
				Dictionary<string, string> call = new Dictionary<string, string>();
				foreach (XmlElement pairItem in Children(Resolve(callItem, ids)))
				{
					if (IsNil(pairItem))
					{
						continue;
					}
					List<XmlElement> pair = Children(Resolve(pairItem, ids));
					if (pair.Count < 2 || IsNil(pair[0]) || IsNil(pair[1]))
					{
						continue;
					}
					call[Resolve(pair[0], ids).InnerText] = Resolve(pair[1], ids).InnerText;
				}
				if (call.ContainsKey("method"))
				{
					batch.Add(call);
				}
			}
			return batch;
		}

		static XmlElement Resolve(XmlElement element, Dictionary<string, XmlElement> ids)
		{
			string href = element.GetAttribute("href");
			return href.StartsWith("#") ? ids[href.Substring(1)] : element;
		}

		static bool IsNil(XmlElement element)
		{
			return element.GetAttribute("nil", Xsi) == "true" || element.GetAttribute("nil", "http://www.w3.org/1999/XMLSchema-instance") == "true";
		}

		static List<XmlElement> Children(XmlElement element)
		{
			List<XmlElement> children = new List<XmlElement>();
			foreach (XmlNode node in element.ChildNodes)
			{
				if (node is XmlElement)
				{
					children.Add((XmlElement)node);
				}
			}
			return children;
		}
	}

	/// <summary>
	/// Writes PHP-serialized text: strings (length in UTF-8 bytes), ints, lists (keys 0..n-1) and
	/// hashes. Any other value (long, bool, …) goes out as its invariant string.
	/// </summary>
	public static class Php
	{
		public static string Write(object value)
		{
			StringBuilder text = new StringBuilder();
			Append(text, value);
			return text.ToString();
		}

		static void Append(StringBuilder text, object value)
		{
			if (value == null)
			{
				text.Append("N;");
			}
			else if (value is int)
			{
				text.Append("i:").Append((int)value).Append(';');
			}
			else if (value is string)
			{
				string clean = Clean((string)value);
				text.Append("s:").Append(Encoding.UTF8.GetByteCount(clean)).Append(":\"").Append(clean).Append("\";");
			}
			else if (value is Hash)
			{
				Hash hash = (Hash)value;
				text.Append("a:").Append(hash.Count).Append(":{");
				foreach (KeyValuePair<string, object> pair in hash)
				{
					Append(text, pair.Key);
					Append(text, pair.Value);
				}
				text.Append('}');
			}
			else if (value is IList)
			{
				IList list = (IList)value;
				text.Append("a:").Append(list.Count).Append(":{");
				for (int i = 0; i < list.Count; i++)
				{
					Append(text, i);
					Append(text, list[i]);
				}
				text.Append('}');
			}
			else
			{
				Append(text, Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}

		/// <summary>Drops control characters that XML cannot carry (all but tab, CR and LF).</summary>
		static string Clean(string value)
		{
			StringBuilder clean = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c >= ' ' || c == '\t' || c == '\n' || c == '\r')
				{
					clean.Append(c);
				}
			}
			return clean.ToString();
		}
	}
}
