/*
 * Encrypts a UTF-8 text to base64 and decrypts it back with a symmetric algorithm created by name,
 * Rijndael by default. Both the key and the IV are derived on every call from the one text key, so
 * decrypting needs the same Key text and algorithm name that encrypted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MideTec
{
	/// <summary>
	/// Symmetric encryption of short texts (stored passwords, install date).
	/// The text key is turned into the algorithm's key and IV by hashing; the result is base64 text.
	/// </summary>
	public class SymCryptography
	{
		private SymmetricAlgorithm cryptoProvider;
		/// <summary>
		/// Setting Key affects all later Encrypt and Decrypt calls on this instance.
		/// </summary>
		private string key = WebweaverConfigurationClass.KeyForCrypting;

		public SymCryptography() : this("Rijndael")
		{
		}

		public SymCryptography(string serviceProviderName)
		{
			cryptoProvider = SymmetricAlgorithm.Create(serviceProviderName);
		}

		public string Key {
			get {
				return key;
			}
			set {
				key = value;
			}
		}

		public string Encrypt(string plainText)
		{
			byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
			using (ICryptoTransform transform = cryptoProvider.CreateEncryptor(GetKey(), GetIV()))
			{
				return Convert.ToBase64String(transform.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
			}
		}

		public string Decrypt(string cryptedText)
		{
			byte[] cryptedBytes = Convert.FromBase64String(cryptedText);
			using (ICryptoTransform transform = cryptoProvider.CreateDecryptor(GetKey(), GetIV()))
			{
				return Encoding.UTF8.GetString(transform.TransformFinalBlock(cryptedBytes, 0, cryptedBytes.Length));
			}
		}

		private byte[] GetKey()
		{
			// With Rijndael's default 256-bit key this is 32 bytes, the whole SHA-256 hash.
			byte[] keyBytes = new byte[cryptoProvider.KeySize / 8];
			Array.Copy(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key)), keyBytes, keyBytes.Length);
			return keyBytes;
		}

		private byte[] GetIV()
		{
			// With a 128-bit block this is 16 bytes, the whole MD5 hash, so one key text always
			// gives the same IV.
			byte[] ivBytes = new byte[cryptoProvider.BlockSize / 8];
			Array.Copy(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key)), ivBytes, ivBytes.Length);
			return ivBytes;
		}
	}
}
