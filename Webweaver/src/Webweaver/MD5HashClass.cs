using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Class to calculate an MD5 Hash from a string or a file
/// </summary>
namespace Webweaver
{
    public sealed class MD5HashClass
    {
        /// <summary>
        /// This function calculated the MD5 Hash of the input string
        /// </summary>
        /// <param name="pass">The String to calculate the MD5 Hash from</param>
        /// <returns>The calculated MD5 Hash as a String</returns>
        public static string Md5Hash(string pass)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(pass));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.AppendFormat("{0:x2}", hash[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// This function calculated the MD5 Hash from the specified file at the specified Path (absolute)
        /// </summary>
        /// <param name="FilePath">The Path and FileName of the file to calculate the MD5 Hash from</param>
        /// <returns>The calculated MD5 Hash as a String</returns>
        public static string Md5HashFromFile(string FilePath)
        {
            MD5 md5 = MD5.Create();
            FileStream fs = File.Open(FilePath,FileMode.Open);
            byte[] hash = md5.ComputeHash(fs);
            fs.Close();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.AppendFormat("{0:x2}", hash[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// This method converts a String to a readable (Hex) String that can be written to the Webweaver HTTP-Server Database
        /// </summary>
        /// <param name="SourceString">The String to convert (UTF8)</param>
        /// <returns>The converted String as a readable String</returns>
        public static string ConvertStringToUTF8(string SourceString)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(SourceString);
            StringBuilder StrBuilder = new StringBuilder();
            for (int i = 0; i <= bytes.Length-1; i++)
            {
                StrBuilder.Append(bytes[i].ToString("x2"));
            }
            return StrBuilder.ToString();
        }

        /// <summary>
        /// This method converts an UTF-8 String to it's normal UTF8 Encoding that can be displayed or written to the local disk
        /// </summary>
        /// <param name="SourceString">The UTF-8 String to convert</param>
        /// <returns>The converted UTF-8 String</returns>
        public static string ConvertUTF8ToString(string SourceString)
        {
          byte[] bytes = new byte[SourceString.Length / 2];
          for (int i = 0; i < bytes.Length; i++)
          {
              bytes[i] = Convert.ToByte(SourceString.Substring(i * 2, 2), 16);
          }


          string strUTF = Encoding.UTF8.GetString(bytes);
          return strUTF;
        }


        public MD5HashClass()
        {
            
        }

    }
}
