using System;
using System.Security.Cryptography;
using System.Text;

namespace Gdow2
{
	public class Serial
	{
		// The serial of a processor ID: the first ten bytes of a SHA-256 hash of the ID and the
		// key, as hex pairs joined by '-'.
		public static string MakePassword(string processorId, string key)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(processorId + "|" + key));
				return BitConverter.ToString(hash, 0, 10);
			}
		}
	}
}
