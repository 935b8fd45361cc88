using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>Starts the stand-in server (stubs/standin.py) on a free port and points MainForm.ip at it.</summary>
	public sealed class StandInFixture : IDisposable
	{
		public int Port { get; }
		public string Root { get; }
		/// <summary>The stand-in's log: one line per request served (method and params).</summary>
		public string LogFile { get; }
		readonly Process process;

		public StandInFixture()
		{
			var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "stubs", "standin.py")))
				dir = dir.Parent ?? throw new FileNotFoundException("stubs/standin.py not found above the test directory");
			Root = dir.FullName;
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			LogFile = Path.Combine(Path.GetTempPath(), "standin-" + Port + ".log");
			process = Process.Start(new ProcessStartInfo("python3", "stubs/standin.py " + Port + " --log \"" + LogFile + "\"")
			{
				WorkingDirectory = Root,
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			process.OutputDataReceived += (s, e) => { };
			process.BeginOutputReadLine();
			for (int i = 0; ; i++)
			{
				try
				{
					using (var client = new TcpClient()) client.Connect(IPAddress.Loopback, Port);
					break;
				}
				catch (SocketException)
				{
					if (i > 100 || process.HasExited) throw new InvalidOperationException("stand-in did not start");
					Thread.Sleep(100);
				}
			}
			MainForm.ip = "127.0.0.1:" + Port;
			VKAPI.ApiUrl = "http://127.0.0.1:" + Port + "/method/";
			VKAPI.OAuthUrl = "http://127.0.0.1:" + Port + "/oauth/";
		}

		public void Dispose()
		{
			try { if (!process.HasExited) process.Kill(); } catch (InvalidOperationException) { }
			process.Dispose();
		}
	}

	[CollectionDefinition("standin")]
	public class StandInCollection : ICollectionFixture<StandInFixture> { }
}
