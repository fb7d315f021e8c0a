/*
 * An empty class: only a parameterless constructor, with no fields or logic.
 */
namespace PimSync
{
	public class SQLiteDataBaseClass
	{
		public SQLiteDataBaseClass()
		{
		}
	}
}
