/*
 * Keeps a single copy of the program running by holding a named mutex whose name is the
 * executable's file name. When another process holds it, the public methods walk the top-level
 * windows with EnumWindows and pick the first whose title equals
 * TestingEngine.Instance.WindowTitle. They then either restore and focus that window or post it
 * UserInterface.ShutdownNowMessage. Both callbacks write the shared windowHandle field.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;

namespace SyroDor.LineSpeedMeter
{
	public class SingleApplication
	{
		private const int SW_RESTORE = 9;
		static Mutex mutex;
		static IntPtr windowHandle;

		[DllImport("User32.Dll")]
		internal static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int
		lParam);


		[DllImport("user32.Dll")]
		static extern int EnumWindows(EnumWinCallBack callBackFunc, int lParam);

		delegate bool EnumWinCallBack(Int32 hwnd, Int32 lParam);

		[DllImport("User32.Dll")]
		static extern void GetWindowText(Int32 hWnd, StringBuilder str, int nMaxCount);
		[DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// Switch to first instance
		/// </summary>
		public static bool ActivatePreviousInstance()
		{
			// Returns false after bringing the other window forward, so the caller can exit; true
			// means this process holds the mutex.
			if (IsAlreadyRunning())
			{
				EnumWindows(new EnumWinCallBack(WindowActivate), 0);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Post message to first Instance
		/// </summary>
		public static void TerminatePreviousInstance()
		{
			if (IsAlreadyRunning())
			{
				EnumWindows(new EnumWinCallBack(WindowTerminate), 0);
			}
		}
		/// <summary>
		/// Find windows by matching the window title
		/// </summary>
		private static bool WindowActivate(Int32 hwnd, Int32 lParam)
		{
			windowHandle = (IntPtr)hwnd;
			StringBuilder sb = new StringBuilder(256);
			GetWindowText((Int32)windowHandle, sb, sb.Capacity);
			string WindowTitle = sb.ToString();				// window title
			string ApplicationTitle = TestingEngine.Instance.WindowTitle;
			// The comparison is exact and case-sensitive; returning false stops EnumWindows at the
			// first match.
			if (WindowTitle == ApplicationTitle)
			{
				// Found
				ShowWindow(windowHandle, SW_RESTORE);
				SetForegroundWindow(windowHandle);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Find windows by matching the window title
		/// </summary>
		private static bool WindowTerminate(Int32 hwnd, Int32 lParam)
		{
			windowHandle = (IntPtr)hwnd;
			StringBuilder sb = new StringBuilder(256);
			GetWindowText((Int32)windowHandle, sb, sb.Capacity);
			string WindowTitle = sb.ToString();				// window title
			string ApplicationTitle = TestingEngine.Instance.WindowTitle;
			if (WindowTitle == ApplicationTitle)
			{
				// Found
				PostMessage(windowHandle, UserInterface.ShutdownNowMessage, 0, 0);
				// Stops the enumeration, so only the first matching window gets the shutdown
				// message.
				return false;
			}
			return true;
		}
		/// <summary>
		/// Only one application can be run until application exits
		/// </summary>
		private static bool IsAlreadyRunning()
		{
			string strLoc = Assembly.GetExecutingAssembly().Location;
			FileSystemInfo fileInfo = new FileInfo(strLoc);
			string sExeName = fileInfo.Name;

			// Ownership is requested at creation, so a zero-timeout WaitOne succeeds only when no
			// other process holds this name; a second copy of the same executable gets false.
			mutex = new Mutex(true, sExeName);
			if (mutex.WaitOne(0, false))
			{
				return false;
			}
			return true;
		}
	}
}
