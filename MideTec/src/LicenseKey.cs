using System;

namespace MideTec
{
	public class LicenseKey
	{
		/// <summary>
		/// New Method for licensing, check if mail domain is supported
		/// </summary>
		/// <param name="Login"></param>
		/// <returns></returns>
		public static bool LicenceCheck(string Login)
		{
			if (!WebweaverConfigurationClass.WebweaverConfiguration.UseLicenceManagement) return true;

			bool matched = false;

			// Domainname abschneiden
			string domainName = Login.Substring(Login.IndexOf("@") + 1);
			string maindomain = string.Empty;

			// Länderdomain ermitteln, z.B. DE
			string countryDomain = Login.Substring(Login.LastIndexOf(".") + 1);

			if (domainName.Split(new char[] { '.' }).Length == 2)
			{
				maindomain = domainName;
			}
			else
			{
				if (!domainName.Contains("."))
				{
					maindomain = domainName;
				}
				else
				{
					string[] parts = domainName.Split(new char[] { '.' });
					maindomain = parts[parts.Length - 2] + "." + parts[parts.Length - 1];
				}
			}

			foreach (LicenseKeyEntry licenseKeyEntry in WebweaverConfigurationClass.WebweaverConfiguration.serverLicensesKeys)
			{
				// Check Basic License Administration
				if (licenseKeyEntry.LicenseKeyFor == "WebWeaver Desktop Administration")
				{
					if (licenseKeyEntry.Login.Contains(maindomain))
					{
						matched = true;
					}
					// Erkenne verallgemeinerte Domain ohne Länderkennung und vergleiche die Länderdomain ob diese identisch ist
					if (licenseKeyEntry.Login.IndexOf(".") == -1)
					{
						if (countryDomain == licenseKeyEntry.Login.Substring(licenseKeyEntry.Login.IndexOf("@") + 1))
						{
							matched = true;
						}
					}

				}
			}
			return matched;
		}

		/// <summary>
		/// Check if a webweaver-key is valid
		/// </summary>
		/// <param name="LicenseKey">LicenceKey</param>
		/// <param name="Login">LoginName</param>
		/// <param name="LicenseName">LicenceName</param>
		/// <returns></returns>
		public static bool LicenseKeyValid(string LicenseKey, string Login, string LicenseName)
		{
			bool licenceIsValid = false;

			CheckMonth = actualDate.Month;
			CheckYear = actualDate.Year;

			for (int count = 0; count < 48; count++)
			{
				if (CheckMonth > 12)
				{
					CheckYear++;
					CheckMonth = 1;
				}
				string validTrough = (CheckMonth > 9 ? string.Empty : "0") + CheckMonth + "-" + CheckYear;

				if (LicenseKey == CreateLicenseKey(LicenseName, validTrough, Login))
				{
					licenceIsValid = true; 
				}
				CheckMonth++;
			}

			if (!licenceIsValid)  // Check valid for unlimited time
			{
				if (LicenseKey == CreateLicenseKey(LicenseName, "unlimited", Login)) licenceIsValid = true;
			}
			return licenceIsValid;
		}

		/// <summary>
		/// Create a license key.
		/// </summary>
		/// <param name="Product">Name of the Program</param>
		/// <param name="ValidTrough">Valid until date</param>
		/// <param name="Login">Login Name</param>
		/// <returns></returns>
		public static string CreateLicenseKey(string Product, string ValidTrough, string Login)
		{
			return Hash.Md5Hash(Product + Hash.Md5Hash(ValidTrough + Login));
		}

        public static string GetValitationTime(string key, string login, string product)
        {
			string validTime =string.Empty;

			CheckMonth = actualDate.Month;
			CheckYear = actualDate.Year;

			for (int count = 0; count < 48; count++)
			{
				if (CheckMonth > 12)
				{
					CheckYear++;
					CheckMonth = 1;
				}
				string validTrough = (CheckMonth > 9 ? string.Empty : "0") + CheckMonth + "-" + CheckYear;

				if (key == CreateLicenseKey(product, validTrough, login))
				{
					validTime = validTrough;
				}
				CheckMonth++;
			}

			if (string.IsNullOrEmpty(validTime))
            {
				if (key == CreateLicenseKey(product, "unlimited", login)) validTime = "unlimited";
			}

			return validTime;
		}

		#region Fields

	

		static DateTime actualDate = DateTime.Now;
		static int CheckMonth = actualDate.Month;
		static int CheckYear = actualDate.Year;

		#endregion Fields
	}
}
