// Replacement for the two user32.dll calls of MainForm (RegisterWindowMessage, PostMessage), which
// Mono has no library for. Not the Windows API: message ids come from a table of names, and a posted
// message is queued through Mono's own Windows Forms driver (XplatUI.PostMessage), so the window's
// WndProc receives it on its own thread as under Windows.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BossManager
{
	internal static class User32
	{
		private static readonly Dictionary<string, uint> messages = new Dictionary<string, uint>();
		private static readonly Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
		private static readonly Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");

		public static uint RegisterWindowMessage(string name)
		{
			lock(messages)
			{
				uint id;
				if(!messages.TryGetValue(name, out id))
				{
					id = (uint)(0xC000 + messages.Count);
					messages.Add(name, id);
				}
				return id;
			}
		}

		public static bool PostMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
		{
			MethodInfo post = xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
			return (bool)post.Invoke(null, new object[] { hwnd, Enum.ToObject(msgType, (int)msg), wParam, lParam });
		}
	}
}
