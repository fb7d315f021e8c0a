using System;
using System.Collections.Generic;

namespace MideTec
{
    /// <summary>
    /// Info über zu downloadende Dateien - von den Benutzereinstellungen abhängig
    /// </summary>
    public class DownloadInformation
    {
        /// <summary>
        /// Dateien per drag and drop auf den Desktop runterladen
        /// </summary>
        public bool DragFile { get; set; }

        /// <summary>
        /// Datei(en) nach dem download öffnen
        /// </summary>
        public bool OpenFile { get; set; }
        
        /// <summary>
        /// Größe der zu downloadenden Datei(en)
        /// </summary>
        public Int64 PartSize { get; set; }
        
        /// <summary>
        /// Downloadverzeichnis, falls Dateien nicht per drag and drop runtergeladen werden sollen
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Anmeldename des Nutzers
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Rechte in der Filestore-Datenbank (upload-liste)
        /// RW - Lesen und Schreiben, WO = Write Only, RO - ReadOnly
        /// </summary>
        public string MemberRightsInFilestorage { get; set; }

        /// <summary>
        /// Liste der Ids der herunterzuladenden Dateien
        /// </summary>
        public List<string> FileIdList { get; set; }

        /// <summary>
        /// Liste der Pfadnamen zur herunterzuladenden Dateien
        /// </summary>
        public List<string> LocalPathListForDragFiles { get; set; }

        public DownloadInformation()
        {
            LocalPath = string.Empty;
            Login = string.Empty;
        }
    }
}
