using System;
using System.Security.Cryptography;
using System.Text;

namespace MXFramework
{
	/// <summary>
	/// Keeps passwords in the configuration file encrypted (AES with a key made from the given
	/// key text, in Base64).
	/// </summary>
	public class MXPasswordManager
	{
		public static string Encrypt(string PlainText, string Key)
		{
			using (Aes Cipher = Aes.Create())
			using (SHA256 Hash = SHA256.Create())
			{
				Cipher.Key = Hash.ComputeHash(Encoding.UTF8.GetBytes(Key));
				Cipher.IV = new byte[16];
				byte[] Plain = Encoding.UTF8.GetBytes(PlainText);
				using (ICryptoTransform Encryptor = Cipher.CreateEncryptor())
					return Convert.ToBase64String(Encryptor.TransformFinalBlock(Plain, 0, Plain.Length));
			}
		}
	}
}
