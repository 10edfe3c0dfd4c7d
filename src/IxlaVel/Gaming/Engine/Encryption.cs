using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Encrypts save data with AES. The key is the SHA-256 of the key text; each result is a fresh
	/// IV followed by the cipher text, in Base64, so it never looks like XML.
	/// </summary>
	public static class Encryption
	{
		public static string Encrypt(string data, string key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = DeriveKey(key);
				aes.GenerateIV();
				using (MemoryStream output = new MemoryStream())
				{
					output.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] plain = Encoding.UTF8.GetBytes(data);
						crypto.Write(plain, 0, plain.Length);
					}
					return Convert.ToBase64String(output.ToArray());
				}
			}
		}

		/// <summary>
		/// Throws FormatException or CryptographicException when data was not made by Encrypt with
		/// this key.
		/// </summary>
		public static string Decrypt(string data, string key)
		{
			byte[] cipher = Convert.FromBase64String(data);
			using (Aes aes = Aes.Create())
			{
				int ivLength = aes.BlockSize / 8;
				if (cipher.Length < ivLength)
				{
					throw new CryptographicException("Encrypted data is too short");
				}
				byte[] iv = new byte[ivLength];
				Array.Copy(cipher, iv, ivLength);
				aes.Key = DeriveKey(key);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] plain = decryptor.TransformFinalBlock(cipher, ivLength, cipher.Length - ivLength);
					return Encoding.UTF8.GetString(plain);
				}
			}
		}

		static byte[] DeriveKey(string key)
		{
			return SHA256.HashData(Encoding.UTF8.GetBytes(key));
		}
	}
}
