using System;
using System.Security.Cryptography;
using System.Text;

namespace MideTec
{
    public sealed class Hash
    {
        #region variables
        private HashAlgorithm hashAlgorithmus;
        #endregion

        #region public properties
        /// <summary>
        /// Salt für den verwendeteten hash-Algo setzen
        /// </summary>
        public string Salt { private get; set; }
        #endregion

        public Hash()
        {
            //-- Init --
            Init();

            //Standard=SHA1
            hashAlgorithmus = new SHA1Managed();
        }

        /// <summary>
        /// Initiiert den Hashalgo anhand des angegeben cryptoprovider
        /// </summary>
        /// <param name="serviceProvider">Setzt den Serviceprovider für den hash</param>
        public Hash(ServiceProviderEnum serviceProvider)
        {
            //-- Init --
            Init();

            //Anhand des Serviceproviders festlegen welcher Algo genutzt wird
            switch (serviceProvider)
            {
                case ServiceProviderEnum.HMACSHA1:
                    hashAlgorithmus = new HMACSHA1();
                    break;
                case ServiceProviderEnum.MACTRIPLEDES:
                    hashAlgorithmus = new MACTripleDES();
                    break;
                case ServiceProviderEnum.MD5:
                    hashAlgorithmus = new MD5CryptoServiceProvider();
                    break;
                case ServiceProviderEnum.RIPEMD160:
                    hashAlgorithmus = new RIPEMD160Managed();
                    break;
                case ServiceProviderEnum.SHA1:
                    hashAlgorithmus = new SHA1Managed();
                    break;
                case ServiceProviderEnum.SHA256:
                    hashAlgorithmus = new SHA256Managed();
                    break;
                case ServiceProviderEnum.SHA384:
                    hashAlgorithmus = new SHA384Managed();
                    break;
                case ServiceProviderEnum.SHA512:
                    hashAlgorithmus = new SHA512Managed();
                    break;

                //Standard=SHA1
                default:
                    hashAlgorithmus = new SHA1Managed();
                    break;
            }
        }

        /// <summary>
        /// Initiiert den Hashalgo anhand des angegeben cryptoprovider
        /// </summary>
        /// <param name="serviceProviderName">Setzt den Serviceprovider für den Hash</param>
        public Hash(string serviceProviderName)
        {
            //-- Init --
            Init();

            //Anhand des Serviceproviders festlegen welche Algo genutzt wird
            try
            {
                var hashAlgo = (HashAlgorithm)CryptoConfig.CreateFromName(serviceProviderName.ToUpper());

                hashAlgorithmus = hashAlgo;
            }
            catch
            {
                throw;
            }
        }

        public enum ServiceProviderEnum
        {
            HMACSHA1,
            MACTRIPLEDES,
            MD5,
            RIPEMD160,
            SHA1,
            SHA256,
            SHA384,
            SHA512,
        }

        /// <summary>
        /// Verschlüsselt die angegebene Zeichenfolge zurück
        /// </summary>
        /// <param name="plainText">Zeichenfolge zum verschlüsseln</param>
        /// <returns>Verschlüsselte Zeichenfolge (in Base64 konvertiert)</returns>
        public string Encrypt(string plainText)
        {
            //Hashen des Textes
            Byte[] result = hashAlgorithmus.ComputeHash(Encoding.UTF8.GetBytes(plainText + Salt));

            //Rückgabe
            return Convert.ToBase64String(result, 0, result.Length);
        }

        /// <summary>
        /// Verschlüsselt die angegebene Zeichenfolge
        /// und wandelt diese in HEX Format um
        /// </summary>
        /// <param name="plainText">Zeichenfolge zum verschlüsseln</param>
        /// <returns>Verschlüsselte Zeichenfolge</returns>
        public string EncryptToHex(string plainText)
        {
            //Hashen des Textes
            Byte[] hash = hashAlgorithmus.ComputeHash(Encoding.UTF8.GetBytes(plainText + Salt));

            //Bytes in Hexstring umwandeln
            StringBuilder hexString = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
                hexString.AppendFormat("{0:x2}", hash[i]);

            //-- Rückgabe --
            return hexString.ToString();
        }

        /// <summary>
        /// MD5-Verschlüsselung
        /// </summary>
        /// <param name="pass">Zu hashendens Passwort</param>
        /// <returns>Gehashtes Passwort</returns>
        public static string Md5Hash(string pass)
        {
            var md5 = MD5.Create();
            var data = md5.ComputeHash(Encoding.Default.GetBytes(pass));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
            }
            return sb.ToString();
        }

        public static string Md5HashFromFile(string FilePath)
        {
            //Nur wenn die Datei vorhanden ist einen Hash-Versuch starten
            if (System.IO.File.Exists(FilePath))
            {
                MD5 md5 = System.Security.Cryptography.MD5.Create();

                System.IO.FileStream file = null;

                try
                {
                    file = System.IO.File.Open(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read); ;
                    byte[] hash = md5.ComputeHash(file);

                    file.Close();

                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                    {
                        sb.Append(hash[i].ToString("x2"));
                    }
                    return sb.ToString();

                }
                catch
                {
                }
                finally
                {
                    if (file != null)
                        file.Close();
                }
            }

            return string.Empty;
        }

        #region private functions
        private void Init()
        {
            Salt = string.Empty;
        }
        #endregion

        /// <summary>
        /// Wandelt einen UTF-8 kodierten String in einen "normalen" String um
        /// </summary>
        /// <param name="SourceString">UTF-8 encoded String</param>
        /// <returns>"Normaler" String</returns>
        public static string ConvertUTF8ToString(string SourceString)
        {
            //-- UTF-8 kodierten String in ein Byte-Array wandeln, welches dann konvertiert wird --
            var encoding = Encoding.GetEncoding("ISO-8859-1");
            var AsciiBytes = encoding.GetBytes(SourceString);
            return Encoding.UTF8.GetString(AsciiBytes);
        }
    }
}
