/*
 * Plain data record pairing a file id, local path, login and save time.
 */
namespace Filestorage
{
    using System.Runtime.CompilerServices;

    public class SynchronizeFileEntryClass
    {
        public string FileId = "";
        public string LocalFilePath = "";
        public string Login = "";
        public long SaveTime;
    }
}
