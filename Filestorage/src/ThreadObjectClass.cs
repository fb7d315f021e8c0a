/*
 * Mutable state holder combining a file path, server id and login, a timer, last write time and
 * flags; ExclusiveCheck, FirstUse and IsOwnerOfFile start true, while CanWriteBack starts false.
 */
namespace Filestorage
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class ThreadObjectClass
    {
        public bool CanWriteBack;
        public string Description = "";
        public bool ExclusiveCheck = true;
        public string FilePath = "";
        public System.Threading.Timer FileTimer;
        public bool FirstUse = true;
        public bool IsOwnerOfFile = true;
        public System.DateTime LastWriteTime;
        public string MemberRightsInFilestorage;
        public string ServerFileId = "";
        public string ServerLogin = "";
    }
}
