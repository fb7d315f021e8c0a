/*
 * Stores and reads values under one fixed per-user registry subkey, chiefly the first install
 * date. The date is encrypted with SymCryptography on write and decrypted on read. Reading it
 * records today's date when the subkey or value is missing, so the first read also sets it. The
 * plain readers return an empty string for a missing key or value and null for other errors.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace MideTec
{
	public class InstallDateRegistryKey
	{
		public InstallDateRegistryKey ()
		{

		}
		/// <summary>
		/// Add a encrypted string for Installation Day of program
		/// </summary>
		/// <param name="InstallDate"></param>
		/// <returns></returns>
		public static bool AddInstallDateToRegistry(DateTime InstallDate)
		{
			try
			{
				SymCryptography sc = new SymCryptography();
				RegistryKey rKey = Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop");
				if (rKey == null) rKey = Registry.CurrentUser.CreateSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop");

				// The key is reopened with write access, since OpenSubKey without true gives a
				// read-only key on which SetValue fails.
				rKey = Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop", true);

				// The date is kept as a short date string in the current culture, so its format
				// follows the regional settings.
				rKey.SetValue("FirstInstallDate", sc.Encrypt(InstallDate.ToShortDateString()));
				rKey.Close();
				return true;


			}
			catch (Exception e)
			{
				
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
				return false;
			}
		}
		/// <summary>
		/// Read encrypted date-value from registry
		/// </summary>
		/// <returns></returns>
		public static string ReadFirstInstallDateFromRegistry()
		{
			try
			{

				SymCryptography sc = new SymCryptography();
				// A missing subkey leaves regKey null, so GetValue throws NullReferenceException
				// and the first catch stores today's date.
				RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop", false);
				//date von registry lesen
				if (regKey.GetValue("FirstInstallDate") != null) return sc.Decrypt(regKey.GetValue("FirstInstallDate").ToString());
				// If the subkey exists but holds no value, today is stored and returned as a short
				// date string.
				AddInstallDateToRegistry(DateTime.Now);
				return DateTime.Now.ToShortDateString();
			}
			catch (NullReferenceException)
			{
				AddInstallDateToRegistry(DateTime.Now);
				return DateTime.Now.ToShortDateString();
			}
			catch (Exception e)
			{
				
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
				return null;
			}
		}

		/// <summary>
		/// Read a plain reg value from the used WebWeaverKey
		/// </summary>
		/// <param name="strRegistryKey"></param>
		/// <returns></returns>
		public static string ReadKeyFromRegistry(string strRegistryKey)
		{
			try
			{
				RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop", false);
				// A missing subkey or value ends in NullReferenceException and an empty string;
				// any other exception gives null.
				return regKey.GetValue(strRegistryKey).ToString();
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
			catch (Exception e)
			{
				
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
				return null;
			}
		}

		/// <summary>
		///  Read a plain reg value from the used WebWeaverKey
		/// </summary>
		/// <param name="strRegistryKey"></param>
		/// <returns></returns>
		public static string ReadKeyFromCurrentMaschineRegistry(string strRegistryKey)
		{
			try
			{
				// This reads the machine-wide hive, so values that AddInstallDateToRegistry writes
				// per user are not found here.
				RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\RendaVio GmbH\\WebWeaver Desktop", false);
				return regKey.GetValue(strRegistryKey).ToString();
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
			catch (Exception e)
			{
				
				Debug.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
				return null;
			}
		}

		/// <summary>
		/// Save install date
		/// </summary>
		/// <param name="osVersion"></param>
		/// <returns></returns>

		public static bool SaveInstallDate(string osVersion)
		{
			return SaveInstallDate(osVersion, DateTime.Now);
		}

		private static bool SaveInstallDate(string osVersion, DateTime installDate)
		{
			// Only the exact name "Windows", as set by DetectOS, leads to a write; "UNIX", "MacOS"
			// or a still empty name return false.
			if (osVersion == "Windows") return AddInstallDateToRegistry(installDate);
			return false;
		}
	}
}
