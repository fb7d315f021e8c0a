/*
 * One upload request, filled in by the UploadThreadClass constructors and queued.
 */
namespace Filestorage
{
    using System.Runtime.CompilerServices;

    public class UploadInformationClass
    {
        /// <summary>
        /// -99 is the sentinel HandleUpload checks to skip deleting older versions.
        /// </summary>
        public int DeleteOlderVersions = -99;
        public string Description = "";
        public string FileName = "";
        public string FolderId = "";
        public string Login = "";
    }
}
