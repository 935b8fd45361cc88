/*
 * Starts the application by reading command-line switches into static fields of Program,
 * installing handlers that append unhandled exceptions to fatal.log, and running MainForm.
 * Alongside sit a TextBox that shows a settable tooltip on mouse movement and helpers that turn
 * JSON into an XmlDocument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.ServiceModel.Web;
using Microsoft.Win32;

namespace BossManager
{
	public class TTextBox : System.Windows.Forms.TextBox
	{
		private string tooltip;
		private Point lastPoint = new Point(0, 0);
		private ToolTip toolTip;

		public TTextBox() : base()
		{
			tooltip = null;
			toolTip = new ToolTip();
		}

		public string Tooltip
		{
			get
			{
				return tooltip;
			}
			set
			{
				tooltip = value;
			}
		}

		/// <summary>
		/// When the pointer has not moved, the method returns before base.OnMouseMove, so MouseMove
		/// handlers do not fire for a repeated position. An empty Tooltip leaves any tooltip set
		/// earlier in place.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			if(pt == lastPoint)
			{
				return;
			}
			lastPoint = pt;
			if(!String.IsNullOrEmpty(tooltip))
			{
				toolTip.SetToolTip(this, tooltip);
			}
			base.OnMouseMove(e);
		}
	}
	public static class JSONHelper
	{
		/// <summary>
		/// JsonReaderWriterFactory maps JSON to XML with a root element, and array entries become
		/// "item" elements. XPath paths such as "top/item" rely on this naming.
		/// </summary>
		public static XmlDocument ConvertJSONToXML(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			using(XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(stream, XmlDictionaryReaderQuotas.Max))
			{
				// Read moves onto the root element, so ReadOuterXml returns the whole converted
				// tree.
				reader.Read();
				doc.LoadXml(reader.ReadOuterXml());
			}
			return doc;
		}

		public static XmlDocument ConvertJSONToXML(string JSONString)
		{
			// Null or empty input returns null rather than an empty document, so callers must
			// check for it.
			if(String.IsNullOrEmpty(JSONString))
				return null;

			XmlDocument doc = new XmlDocument();

			using(MemoryStream stream = new MemoryStream())
			{
				StreamWriter writer = new StreamWriter(stream);
				writer.Write(JSONString);
				writer.Flush();
				// Rewinds the stream after the writer flushes, so the JSON reader starts at the
				// first byte.
				stream.Position = 0;
				using(XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(stream, XmlDictionaryReaderQuotas.Max))
				{
					reader.Read();
					doc.LoadXml(reader.ReadOuterXml());
				}
				writer.Close();
			}
			return doc;
		}
	}
	static class Program
	{
		public static bool bAutoLogon = false;
		public static bool bStartInTray = false;
		public static bool bNoCheckUpdate = false;
		public static string cmdUID = "";
		public static string cmdAuth = "";
		public static string cmdIP = "";

		/// <summary>
		/// Главная точка входа для приложения.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Switches are matched case-insensitively, while values after /uid:, /auth: and /ip:
			// keep their original case. A repeated switch overrides the earlier one, and unknown
			// arguments are ignored.
			foreach(string arg in args)
			{
				if(arg.ToLower() == "/autologon")
					bAutoLogon = true;
				if(arg.ToLower() == "/startintray")
					bStartInTray = true;
				if(arg.ToLower() == "/nocheckupdate")
					bNoCheckUpdate = true;
				if(arg.ToLower().StartsWith("/uid:"))
					cmdUID = arg.Substring("/uid:".Length);
				if(arg.ToLower().StartsWith("/auth:"))
					cmdAuth = arg.Substring("/auth:".Length);
				if(arg.ToLower().StartsWith("/ip:"))
					cmdIP = arg.Substring("/ip:".Length);
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Both handlers are hooked before Application.Run, so exceptions from the UI thread
			// and from other threads reach the log.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

			// Add the event handler for handling non-UI thread exceptions to the event. 
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);

			Application.Run(new MainForm());
		}

		/// <summary>
		/// Appends the local time, message and stack trace to fatal.log in the working directory,
		/// using code page 1251. Any error while writing is swallowed so logging cannot raise a
		/// second exception.
		/// </summary>
		private static void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			try
			{
				DateTime now = DateTime.Now;
				Exception e = (Exception)args.ExceptionObject;
				string msg = now.ToString("dd.MM.yyyy HH:mm:ss") + " " + e.Message + "\n" + e.StackTrace;
				StreamWriter wr = new StreamWriter("fatal.log", true, Encoding.GetEncoding(1251));
				wr.WriteLine(msg);
				wr.Close();
			}
			catch(Exception)
			{

			}
		}

		public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			try
			{
				DateTime now = DateTime.Now;
				string msg = now.ToString("dd.MM.yyyy HH:mm:ss") + " " + e.Exception.Message + "\n" + e.Exception.StackTrace;
				StreamWriter wr = new StreamWriter("fatal.log", true, Encoding.GetEncoding(1251));
				wr.WriteLine(msg);
				wr.Close();
			}
			catch(Exception)
			{

			}
		}
	}
}
