// Stands in for the coupon, promoted-games, icon and tracking servers the game names.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace StandIn
{
	public class StandInServer : IDisposable
	{
		static readonly Dictionary<string, int> Coupons = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
		{
			{ "WELCOME", 100 }, { "BONUS500", 500 }, { "FRIENDS", 250 }
		};

		// appid, pname, English name, French name
		static readonly string[][] Games =
		{
			new[] { "101", "com.example.puzzle.one", "Example Word Search", "Mots Cachés Exemple" },
			new[] { "102", "com.example.puzzle.two", "Example Letter Grid", "Grille de Lettres Exemple" },
			new[] { "103", "com.example.puzzle.three", "Example Tile Riddles", "Énigmes de Tuiles Exemple" }
		};

		static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n => CrcEntry((uint)n)).ToArray();

		readonly HttpListener listener = new HttpListener();

		public string BaseUrl { get; private set; }

		public StandInServer(int port)
		{
			BaseUrl = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(BaseUrl + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Loop) { IsBackground = true, Name = "StandInServer" }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			string path = request.Url.AbsolutePath;
			string note = "";
			try
			{
				if (request.HttpMethod == "GET" && path.EndsWith("/shop_backup"))
				{
					string query = WebUtility.UrlDecode(request.Url.Query.TrimStart('?'));
					int app = query.IndexOf("com.", StringComparison.Ordinal);
					string code = app >= 0 ? query.Substring(0, app) : query;
					note = " code=" + code;
					bool known = Coupons.TryGetValue(code.Trim(), out int coins);
					Text(response, known ? 200 : 404, known ? coins.ToString() : "Unknown coupon");
				}
				else if (request.HttpMethod == "POST" && (path.EndsWith("/api/mmusiaph.ashx") || path.EndsWith("/api/mmusiantph.ashx")))
				{
					NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
					string json;
					if (form["a"] == "cph")
					{
						note = " click pn2=" + form["pn2"];
						json = "{\"OK\":\"1\"}";
					}
					else
					{
						int name = form["lng"] == "fr" ? 3 : 2;
						var items = Games.Where(g => g[1] != form["pn"]).Select(g => new
						{
							appid = g[0], name = g[name], pname = g[1],
							url = "https://store.example/app/" + g[1],
							iconurl = "https://icons.prehome.example/icons/" + g[0] + ".png"
						}).ToList();
						note = " items=" + items.Count;
						json = JsonSerializer.Serialize(new { OK = "1", items = items }, JsonOptions);
					}
					byte[] body = Encoding.UTF8.GetBytes(json);
					if ((request.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
					{
						MemoryStream zipped = new MemoryStream();
						using (GZipStream gzip = new GZipStream(zipped, CompressionLevel.Optimal))
						{
							gzip.Write(body, 0, body.Length);
						}
						body = zipped.ToArray();
						response.AddHeader("Content-Encoding", "gzip");
						note += " gzip";
					}
					Reply(response, 200, "application/json; charset=utf-8", body);
				}
				else if (request.HttpMethod == "GET" && path.StartsWith("/icons/") && path.EndsWith(".png"))
				{
					Reply(response, 200, "image/png", Png(path));
				}
				else if (request.HttpMethod == "GET" && path.Contains("/trackapp/"))
				{
					Text(response, 200, "OK " + path.TrimEnd('/').Split('/').Last());
				}
				else
				{
					Text(response, 404, "Not found");
				}
			}
			catch (Exception e)
			{
				note += " failed: " + e.GetType().Name;
				response.Abort();
			}
			Console.WriteLine(request.HttpMethod + " " + path + " -> " + response.StatusCode + note);
		}

		static void Reply(HttpListenerResponse response, int status, string type, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		static void Text(HttpListenerResponse response, int status, string text)
		{
			Reply(response, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
		}

		// A 64x64 RGBA PNG of one colour taken from an FNV-1a hash of the path.
		static byte[] Png(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
			{
				hash = (hash ^ c) * 16777619;
			}
			const int size = 64;
			byte[] rgba = { (byte)(hash >> 16), (byte)(hash >> 8), (byte)hash, 255 };
			byte[] raw = new byte[size * (1 + size * 4)];
			for (int i = 0; i < raw.Length; i++)
			{
				// Each scanline is a filter byte (0, none) and then the pixels.
				int x = i % (1 + size * 4);
				raw[i] = x == 0 ? (byte)0 : rgba[(x - 1) % 4];
			}
			MemoryStream idat = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(idat, CompressionLevel.Optimal))
			{
				zlib.Write(raw, 0, raw.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			// Width, height, 8 bits per channel, colour type 6 (RGBA), default methods.
			Chunk(png, "IHDR", new byte[] { 0, 0, 0, size, 0, 0, 0, size, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", idat.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] chunk = new byte[12 + data.Length];
			BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(0), (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
			BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(8 + data.Length), Crc32(chunk, 4, 4 + data.Length));
			png.Write(chunk, 0, chunk.Length);
		}

		static uint Crc32(byte[] data, int offset, int count)
		{
			uint crc = 0xFFFFFFFF;
			for (int i = offset; i < offset + count; i++)
			{
				crc = CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFF;
		}

		static uint CrcEntry(uint c)
		{
			for (int k = 0; k < 8; k++)
			{
				c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c;
		}
	}
}
