// Stands in for the maker's WorkAround file helpers (kept in WorkAround.IO so "using WorkAround;" leaves System.IO.File alone).
using System.Text;

namespace WorkAround.IO
{
	public static class File
	{
		public static string ReadAllText(string path)
		{
			return global::System.IO.File.ReadAllText(path, Encoding.UTF8);
		}

		public static void WriteAllText(string path, string text)
		{
			global::System.IO.File.WriteAllText(path, text, new UTF8Encoding(false));
		}
	}
}
