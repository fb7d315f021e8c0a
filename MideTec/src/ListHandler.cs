using System.Collections.Generic;

namespace MideTec
{
	public class ListHandler
	{
		/// <summary>
		/// Sets the value of the key, adding the key when it is not yet there.
		/// </summary>
		public static void AddOrUpdateElement<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			dictionary[key] = value;
		}
	}
}
