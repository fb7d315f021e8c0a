/*
 * Provides helpers for a Windows Forms app: an append-only log in a fixed file under the user's
 * temp folder, a button that draws nothing itself, a certificate policy, and a first-install date
 * kept encrypted under the current user's registry. License keys are nested Md5Hash values over
 * product, a month-year or "unlimited" term, and login. They are checked by rebuilding a key for
 * each month in a 19-month window from today and comparing strings. LicenseKeyEntryClass is a
 * plain record of key data with no behavior.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Net;
using System.Security.Cryptography;
using System.Management;
using Microsoft.WindowsAPICodePack.Taskbar;
using Microsoft.WindowsAPICodePack.Shell; 
using DateTime = System.DateTime;
using Path = System.IO.Path;
#pragma warning disable CS0108, CS0114


namespace Webweaver
{
    #region TempLog

    public class TempLogFileClass
    {
        /// <summary>
        /// Creating an instance deletes any existing log file so a run starts with an empty log;
        /// the static writers work without an instance, and any deletion error is swallowed.
        /// </summary>
        public TempLogFileClass()
        {
            try
            {
                if (File.Exists(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt"))
                {
                    File.Delete(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt");
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Appends text when the log exists, otherwise creates it; returns false instead of
        /// throwing on any I/O error.
        /// </summary>
        public static bool WriteToFile(string Input)
        {
            try
            {
                if (File.Exists(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt"))
                {
                    File.AppendAllText(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt", Input);
                }
                else
                {
                    File.WriteAllText(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt", Input);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Byte variant that returns false on any exception and true otherwise.
        /// </summary>
        public static bool WriteToFile(byte[] Input)
        {
            try
            {
                if (File.Exists(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt"))
                {
                    // Appending is done by reading the whole file, joining old and new bytes in
                    // memory and rewriting everything, so each call costs time proportional to the
                    // file's current size.
                    byte[] b1 = File.ReadAllBytes(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt");
                    System.IO.MemoryStream b0 = new MemoryStream();
                    b0.Write(b1, 0, b1.Length);
                    b0.Write(Input, 0, Input.Length);
                    File.WriteAllBytes(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt", b0.ToArray());
                }
                else
                {
                    File.WriteAllBytes(Path.GetTempPath() + Path.DirectorySeparatorChar + "ww23d.txt", Input);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;

        }

    }


    #endregion

    #region TransparentButton

      public class TransparentButton_own : Button
      {
          public TransparentButton_own()
          {
              BackColor = Color.Transparent;
          }

          /// <summary>
          /// Neither override calls the base method, so the button paints neither face nor
          /// background while still acting as a Button for input.
          /// </summary>
          protected override void OnPaint(PaintEventArgs pevent)
          {
          }

          protected override void OnPaintBackground(PaintEventArgs pevent)
          {
          }
      }
#endregion

    public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
    {
        public TrustAllCertificatePolicy()
        { }
        /// <summary>
        /// Accepts the certificate only when the reported problem code is 0, so any reported
        /// problem rejects the connection.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }

    public class InstallDateRegistryKeyClass
    {
        public InstallDateRegistryKeyClass()
        {
        }

        /// <summary>
        /// Stores the date's short-date string, encrypted by SymCryptographyClass, as
        /// FirstInstallDate; returns false if anything fails.
        /// </summary>
        public static bool AddInstallDateToRegistry(DateTime InstallDate)
        {
            try
            {
                Microsoft.Win32.RegistryKey key;
                SymCryptographyClass cr = new SymCryptographyClass();
                
                // Attempt to open the key
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop");
                // If the return value is null, the key doesn't exist
                if (object.ReferenceEquals(key, null))
                    // The key doesn't exist; create it / open it
                    key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop");

                // Reopened with writable set to true because SetValue needs a writable handle,
                // whether the key was just created or already existed.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop", true);

                key.SetValue("FirstInstallDate", cr.Encrypt(InstallDate.ToShortDateString()));

                // close the key
                key.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the stored date string, decrypted; if nothing is stored yet, it stores now and
        /// returns today's short date. Any other failure gives null.
        /// </summary>
        public static string ReadFirstInstallDateFromRegistry()
        {
            Microsoft.Win32.RegistryKey key;
            SymCryptographyClass cr;
            string a;
            try
            {
                cr = new SymCryptographyClass();
                // When the key does not exist, this returns null and the next call throws
                // NullReferenceException, which the first catch turns into storing now.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop");

                if (key.GetValue("FirstInstallDate") == null)
                {
                    AddInstallDateToRegistry(DateTime.Now);
                    a = DateTime.Now.ToShortDateString();
                }
                else
                {
                    a = cr.Decrypt(key.GetValue("FirstInstallDate").ToString());
                }
            }
            catch (NullReferenceException)
            {
                AddInstallDateToRegistry(DateTime.Now);
                a = DateTime.Now.ToShortDateString();
            }
            catch (Exception)
            {
                a = null;
            }
            return a;
        }
    }

    #region LicenseKeyClass
    public class LicenseKeyClass
    {
        public LicenseKeyClass()
        {
        }


        /// <summary>
        /// LicenseKey must not be null, because Equals is called on it; the comparison is exact and
        /// case-sensitive against the generated key.
        /// </summary>
        public static bool LicenseKeyValid(string LicenseKey, string Login, string LicenseName)
        {

            #region Get_Month_and_Year_from_current_date

                // The window starts at the current month, so a key issued for an earlier month no
                // longer matches.
                DateTime a = DateTime.Now;

                int x = a.Year;
                int MonthOfKey = a.Month;

                int tMonth = MonthOfKey;
                int tYear = x;

                bool KeyIsValid = false;

            #endregion

            #region Loop_for_18_Month

            // Runs 19 times (0 through 18), covering this month and the next 18. Starting in
            // November, for example, it tests 11 and 12, then wraps to 01 of the next year.
            for (int xd = 0;  xd <= 18; xd++)
                {
                    // Wrapping happens before the string is built, so month 13 is never formatted;
                    // the reset can repeat, since tMonth counts up again from 1.
                    if (tMonth > 12)
                    {
                        tYear++;
                        tMonth = (int)(1);
                    }

                    string LicenseValidTroughStr = null;

                    if (tMonth > 9)
                    {
                        LicenseValidTroughStr = tMonth.ToString() + "-" + tYear.ToString();
                    }
                    else
                    {
                        // Pads single-digit months so a term always has the form MM-YYYY, e.g. 3
                        // becomes "03-" followed by the year; the generated key depends on this
                        // exact text.
                        LicenseValidTroughStr = "0" + tMonth.ToString() + "-" + tYear.ToString();
                    }

                    if (LicenseKey.Equals(LicenseKeyClass.CreateLicenseKey(LicenseName, LicenseValidTroughStr, Login)))
                    {
                        KeyIsValid = true;
                    }

                    tMonth++;
                }

            #endregion

                // The "unlimited" key is only tried when no dated key matched.
                if (KeyIsValid.Equals(false))
                {
                    if (LicenseKey.Equals(LicenseKeyClass.CreateLicenseKey(LicenseName, "unlimited", Login)))
                    {
                        KeyIsValid = true;
                    }
                }

            return KeyIsValid;

        }

        /// <summary>
        /// Hashes term plus login first, then hashes the product name joined with that result; the
        /// same three inputs always give the same key.
        /// </summary>
        public static string CreateLicenseKey(string Product, string ValidTrough, string Login)
        {
            string s = MD5HashClass.Md5Hash(Product + MD5HashClass.Md5Hash(ValidTrough + Login));
            return s;
        }

        /// <summary>
        /// Same 19-month search as LicenseKeyValid, but returns the matching term string,
        /// "unlimited", or an empty string when nothing matches.
        /// </summary>
        public static string GetValitationTime(string Key,string Login, string Product)
        {

            #region Get_Month_and_Year_from_current_date

                 DateTime a = DateTime.Now;

                int x = a.Year;
                int MonthOfKey = a.Month;

                int tMonth = MonthOfKey;
                int tYear = x;

                string LicenseOK = "";

            #endregion

            #region Loop_for_18_Month
                for (int xd = 0;  xd <= 18; xd++)
                {
                    if (tMonth > 12)
                    {
                        tYear++;
                        tMonth = (int)(1);
                    }

                    string LicenseValidTroughStr = null;

                    if (tMonth > 9)
                    {
                        LicenseValidTroughStr = tMonth.ToString() + "-" + tYear.ToString();
                    }
                    else
                    {
                        LicenseValidTroughStr = "0" + tMonth.ToString() + "-" + tYear.ToString();
                    }

                    // The loop does not stop at a match, so if several terms matched, the last one
                    // in the window would be returned.
                    if (Key.Equals(LicenseKeyClass.CreateLicenseKey(Product, LicenseValidTroughStr, Login)))
                    {
                        LicenseOK = LicenseValidTroughStr;
                    }

                    tMonth++;
                }
                #endregion

                if (LicenseOK.Equals(""))
                 {
                     if (Key.Equals(LicenseKeyClass.CreateLicenseKey(Product, "unlimited", Login)))
                     {
                         LicenseOK = "unlimited";
                     }
                 }

            return LicenseOK;
        }
    }
    #endregion

    /// <summary>
    /// Holds public fields only, with no validation; nothing shown here fills or reads it.
    /// </summary>
    public class LicenseKeyEntryClass
    {
        public string LicenseKeyFor;
        public string Key;
        public string Login;
        public string Name;
        public int RoleNumber;
    }

}
