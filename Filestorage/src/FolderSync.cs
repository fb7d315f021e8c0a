/*
 * Points a sync folder record at a local path: an existing directory is reused as the root, and
 * otherwise the record is asked to create a folder with an icon, but only when the configured OS
 * is Windows.
 */
using MideTec;

namespace Filestorage
{
    public class FolderSync
    {
        public LocalSyncFolder LocalSyncFolderEntry { get; set; }

        public FolderSync(string localPath)
        {
            LocalSyncFolderEntry = new LocalSyncFolder();
            // For an existing directory only the root path is set, and creation is skipped.
            if (System.IO.Directory.Exists(localPath))
            {
                LocalSyncFolderEntry.LocalSyncFolderRootPath = localPath;
                return;
            }
            CreateRootNode(localPath);
        }

        public void CreateRootNode(string path)
        {
            string osVersion = WebweaverConfigurationClass.osVersion;
            // Any other OS value creates nothing here.
            if (osVersion == "Windows")
            {
                LocalSyncFolderEntry.CreateIconedFolderInWindows(path,
            "https://" + WebweaverConfigurationClass.ServerAddress + "/favicon.ico",
            0, "WebWeaver Desktop SyncFolder",
            true, true);
            }
        }
    }
}
