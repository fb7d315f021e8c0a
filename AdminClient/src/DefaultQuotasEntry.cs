/*
 * Holds a role id with ten per-area quota values, each a long that stays zero until assigned.
 */
namespace AdminClient
{
	public class DefaultQuotasEntry
	{
		public int RoleId;
		public long MailQuota=0;
		public long WebQuota=0;
		public long FileQuota=0;
		public long WikiQuota=0;
		public long ImageQuota=0;
		public long ExternalQuota=0;
		public long CorseletsQuota=0;
		public long LerntagebuchQuota=0;
		public long ForumQuota=0;
		public long BlogQuota=0;
		
		public DefaultQuotasEntry()
		{
		}
	}
}
