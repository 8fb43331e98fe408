// Stands in for the maker's global Utils helpers: a hash used to name cached files.
using System.Security.Cryptography;
using System.Text;

public static class Utils
{
	/// <summary>Lower-case hex SHA-1 of the UTF-8 bytes of s.</summary>
	public static string ToHash(string s)
	{
		byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(s ?? ""));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}
