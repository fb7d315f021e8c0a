using System;
using System.Globalization;

namespace MideTec
{
	public class DateTimeHandler
	{
		/// <summary>
		/// Server dates are unix seconds (UTC); returns the local time.
		/// </summary>
		public static DateTime GetLocalDateTimeFromUnix(string unixSeconds)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(unixSeconds, CultureInfo.InvariantCulture)).ToLocalTime();
		}
	}
}
