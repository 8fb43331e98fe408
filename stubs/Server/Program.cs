// The stand-in server's program: serves on 127.0.0.1 at the port given (argument, STANDIN_PORT, else 8642) until stopped.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace StandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 8642;
			string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("STANDIN_PORT");
			if (!string.IsNullOrEmpty(setting))
			{
				port = int.Parse(setting);
			}
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); });
			using (StandInServer server = new StandInServer(port))
			{
				server.Start();
				Console.WriteLine("Stand-in server on " + server.BaseUrl);
				if (!Console.IsInputRedirected)
				{
					// Interactive: closing standard input (Ctrl+D) stops the server too.
					new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
				}
				stop.WaitOne();
			}
			Console.WriteLine("Stand-in server stopped");
		}
	}
}
