// The stand-in server's program: serves on 127.0.0.1 at the port given (argument, else 8642) until stopped.
using System;
using System.Threading;

namespace StandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
			StandInServer server = new StandInServer(port);
			server.Start();
			Console.WriteLine("Stand-in server on " + server.BaseUrl);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
