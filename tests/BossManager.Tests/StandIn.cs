using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
			// Walks up from the test binary folder until a stubs/standin.py is found; reaching the
			// file system root throws.
			while (!File.Exists(Path.Combine(dir.FullName, "stubs", "standin.py")))
				dir = dir.Parent ?? throw new FileNotFoundException("stubs/standin.py not found above the test directory");
			Root = dir.FullName;
			// Binding port 0 makes the OS choose a free port; the listener is stopped again so
			// that the Python process can bind the same number.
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
			// The output is read asynchronously and thrown away so that a full stdout pipe cannot
			// block the child process.
			process.OutputDataReceived += (s, e) => { };
			process.BeginOutputReadLine();
			// Retries a connect every 100 ms, giving up after about 100 tries (roughly 10 s) or as
			// soon as the process has exited.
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
			// Kept in a static field so the static With can forward requests to the server and
			// afterwards put MainForm.ip back.
			address = "127.0.0.1:" + Port;
			MainForm.ip = address;
			VKAPI.ApiUrl = "http://127.0.0.1:" + Port + "/method/";
			VKAPI.OAuthUrl = "http://127.0.0.1:" + Port + "/oauth/";
		}

		/// <summary>The stand-in's log lines (method and params) for the requests act made.</summary>
		public List<string> Served(Action act)
		{
			// The log length before act marks where act's lines begin, and an absent log counts as
			// 0, so only the lines appended during act are returned.
			long start = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
			act();
			// FileShare.ReadWrite lets the file open while the server still has it open for
			// writing.
			using (var fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				fs.Seek(start, SeekOrigin.Begin);
				return new StreamReader(fs, Encoding.UTF8).ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			}
		}

		static string address;

		/// <summary>
		/// Runs act with the game reached through a relay that answers the given methods with the given
		/// bodies and hands every other request on to the stand-in; returns the requests it answered itself.
		/// </summary>
		public static List<string> With(Dictionary<string, string> replies, Action act)
		{
			var answered = new List<string>();
			var tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcp.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			var relay = new Thread(() =>
			{
				// The loop only ends when listener.Stop in With's finally makes GetContext throw,
				// which the empty catch swallows.
				try
				{
					while (true)
					{
						HttpListenerContext c = listener.GetContext();
						// Takes the method from the first &-separated part of the decoded form
						// body, so "method=getInfo&key=key&user=1" gives "getInfo".
						byte[] body = new BinaryReader(c.Request.InputStream).ReadBytes((int)c.Request.ContentLength64);
						string post = WebUtility.UrlDecode(Encoding.ASCII.GetString(body));
						string method = post.Split('&')[0].Replace("method=", "");
						if (replies.ContainsKey(method))
							lock (answered) answered.Add(post);
						byte[] reply = replies.ContainsKey(method)
							? Encoding.UTF8.GetBytes(replies[method])
							: new WebClient().UploadData("http://" + address + c.Request.RawUrl, body);
						c.Response.OutputStream.Write(reply, 0, reply.Length);
						c.Response.Close();
					}
				}
				catch (Exception) { }
			});
			// A background thread does not keep the test process alive if the loop never ends.
			relay.IsBackground = true;
			relay.Start();
			// The game address points at the relay only while act runs; the finally restores it
			// even when act throws.
			MainForm.ip = "127.0.0.1:" + port;
			try { act(); }
			finally { listener.Stop(); MainForm.ip = address; }
			return answered;
		}

		public void Dispose()
		{
			// InvalidOperationException is thrown when the process is already gone or was never
			// started, and is ignored.
			try { if (!process.HasExited) process.Kill(); } catch (InvalidOperationException) { }
			process.Dispose();
		}
	}

	/// <summary>
	/// Binds the collection name to the fixture, so one server is shared by every class marked
	/// [Collection("standin")], and xUnit does not run those classes in parallel.
	/// </summary>
	[CollectionDefinition("standin")]
	public class StandInCollection : ICollectionFixture<StandInFixture> { }
}
