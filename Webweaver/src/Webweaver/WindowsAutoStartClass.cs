/*
 * Registers, removes and checks a program start entry in the Windows Run registry keys. Each entry
 * is a named value whose data is the full path of an executable in the application directory.
 */
using Microsoft.Win32;

namespace Webweaver
{
	public class WindowsAutoStartClass
	{
		public WindowsAutoStartClass()
		{
		}
		public static void InstallAutostart(string ExeFileName,string ValueName)
        {
            RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			// The key is opened read-only first and created if it is absent, then reopened
			// writable for the change.
			if (Key == null) { Key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"); }
            Key.Close();
            Key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            // Overwrites any existing value of the same name.
            Key.SetValue(ValueName, CCentral.ApplicationPath + @"\"+ExeFileName);
            Key.Close();
        }
        public static void UnInstallAutostart(string ValueName)
        {
            RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			if (Key == null) { Key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"); }
            Key.Close();
            Key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            // Passing false means a missing value raises no error.
            Key.DeleteValue(ValueName, false);
            Key.Close();
            //Wenn bei den Benutzern der Autostart nicht eingetragen ist, kann es noch im System eingetragen sein
            Key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			if (Key == null) { Key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"); }
            Key.Close();
            try
            {
                Key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                Key.DeleteValue(ValueName, false);
                Key.Close();
            }
            catch (System.Security.SecurityException)
            {
                // Without administrator rights the machine-wide entry cannot be removed.
            }
        }
        public static bool IsAutostart(string ValueName)
        {
            bool BoolReturn = false;
            RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            // Reports only the per-user entry; a machine-wide entry is not checked.
            if (Key.GetValue(ValueName) != null) {BoolReturn = true;}
            else {BoolReturn = false;}
            Key.Close();
            return BoolReturn;
    	}
	}
}
