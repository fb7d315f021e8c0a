namespace PriveTix
{
    /// <summary>
    /// Settings shared by the file modules (filestorage, panel) for chunked transfers.
    /// </summary>
    public class MainFileEntry
    {
        /// <summary>
        /// Bytes per part of a chunked download (get_file offset/limit) or upload (append_file):
        /// 1 MiB.
        /// </summary>
        public static long upAndDownloadPartSize = 1048576;
    }
}
