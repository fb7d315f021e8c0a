using System;
using Microsoft.Win32;

namespace MideTec
{
    public class WindowsAutoStart
    {
        /// <summary>
        /// Setzt den Autostart
        /// </summary>
        /// <param name="exeFileName">Name der Exe-Datei ohne Pfad</param>
        /// <param name="valueName">Name des Registryeintrags</param>
        public static void InstallAutostart(string exeFileName, string valueName)
        {
            // The first open is read-only and is used only to check that the key exists; the write
            // handle is opened again below.
            RegistryKey softwareRun = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            if (softwareRun == null)
                softwareRun = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            softwareRun.Close();
            softwareRun = Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Run",
                true);
            // The stored value is the unquoted full path, so it is built from the program folder
            // and exeFileName.
            softwareRun.SetValue(valueName, CCentral.ApplicationPath + "\\" + exeFileName);
            softwareRun.Close();
        }

        /// <summary>
        /// Entfernt einen Eintrag aus dem Registry, der automatisch beim Starten von Windows ausgeführt wird
        /// </summary>
        /// <param name="valueName">Name des Registryeintrags, der ausgeführt wird</param>
        public static void UnInstallAutostart(string valueName)
        {
            RegistryKey softwareRun = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            //Fehler auffangen falls in der Registry der Key nicht gefunden wird
            if (softwareRun == null)
                softwareRun = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            softwareRun.Close();
            //öffnen um Eintrag zu löschen
            softwareRun = Registry.CurrentUser.OpenSubKey(
              @"Software\Microsoft\Windows\CurrentVersion\Run",
              true);

            //Eintrag aus valueName löschen, wenn vorhanden
            //throwOnMissingValue auf false -> falls der Eintrag nicht gefunden wird, soll keine Exception geworfen werden
            softwareRun.DeleteValue(valueName, false);
            softwareRun.Close();

            // Removing the value from the machine-wide key needs write access there; without it,
            // OpenSubKey throws and the machine-wide value stays.
            softwareRun = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            //Fehler auffangen falls in der Registry der Key nicht gefunden wird
            if (softwareRun == null)
                softwareRun = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            softwareRun.Close();
            try
            {
                //öffnen um Eintrag zu löschen
                softwareRun = Registry.LocalMachine.OpenSubKey(
                  @"Software\Microsoft\Windows\CurrentVersion\Run",
                  true);

                //Eintrag aus valueName löschen, wenn vorhanden
                //throwOnMissingValue auf false -> falls der Eintrag nicht gefunden wird, soll keine Exception geworfen werden
                softwareRun.DeleteValue(valueName, false);
                softwareRun.Close();
            }
            catch (System.Security.SecurityException)
            {
                // Ohne Administratorrechte kann der Eintrag für alle Benutzer nicht entfernt werden
            }
        }

        /// <summary>
        /// Prüft, ob ein Registryeintrag für einen Autostart existiert.
        /// </summary>
        /// <returns>true wenn Eintrag existiert, false wenn nicht</returns>
        public static bool IsAutostart(string valueName)
        {
            // Throws if the per-user Run key does not exist. Only the per-user key is checked, not
            // the machine-wide one.
            RegistryKey softwareRun = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            bool isAutostart = softwareRun.GetValue(valueName) != null;
            softwareRun.Close();
            return isAutostart;
        }
    }
}
