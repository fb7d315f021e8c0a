namespace AdminClient
{
    /// <summary>
    /// Plain holder with no checks: any long is accepted, including zero or negatives. Every field
    /// defaults to 0 until set, so an unset quota reads as zero bytes.
    /// </summary>
    public class MaxQuotasEntry
    {
        /// <summary>
        /// label, category or course type
        /// </summary>
        public int Type
        {
            // Type is a plain int and says nothing about which kind of entity the quotas belong
            // to; callers have to agree on the meaning.
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxWebQuota
        {
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxMailQuota
        {
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxWikiQuota
        {
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxFileQuota
        {
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxImageQuota
        {
            get;
            set;
        }

        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxExternalQuota
        {
            get;
            set;
        }
        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxCourseletsQuota
        {
            get;
            set;
        }

        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxLerntagebuchQuota
        {
            // This quota is kept as a separate field and is set and read on its own, independent
            // of the others.
            get;
            set;
        }

        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxForumQuota
        {
            get;
            set;
        }

        /// <summary>
        /// quota in bytes
        /// </summary>
        public long MaxBlogQuota
        {
            get;
            set;
        }
    }
}
