/*
 * Computes lowercase hex MD5 digests of UTF-8 text and checks a string against a stored digest.
 * The comparison ignores case, so uppercase and lowercase hex both match.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Office365Backup.Common
{
	public static class CHashMD5
	{
		public static string GetHash(string input)
		{
			using (MD5 md5Hash = MD5.Create())
			{
				byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
				return CHexString.BytesToHex(data);
			}
		}

		public static bool VerifyHash(string input, string hash)
		{
			string hashOfInput = GetHash(input);
			StringComparer comparer = StringComparer.OrdinalIgnoreCase;
			if (0 == comparer.Compare(hashOfInput, hash))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
