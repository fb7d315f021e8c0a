/*
 * Holds one sync mode in a public field; the constructor sets nothing.
 */
using SecurityManager;

namespace PimSync
{
	public class PimSyncModusClass
	{
		public PimSync.SyncMode SyncMode;

		public PimSyncModusClass()
		{
		}
	}
}
