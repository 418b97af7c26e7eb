using System;
using System.Reflection;
using SyroDor.LineSpeedMeter.Store;
using SyroDor.LineSpeedMeter.WindowTitleIF;

namespace SyroDor.LineSpeedMeter
{
	internal class WindowTitle
	{
		/// <summary>
		/// The lazy check is not locked, so two threads can each create an instance on first use.
		/// The class has no fields, so this has no effect.
		/// </summary>
		private static WindowTitle instance;
		private WindowTitle()
		{
		}

		/// <summary>
		/// Returns an instance of the WindowTitle object
		/// </summary>
		internal static WindowTitle Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new WindowTitle();
				}
				return instance;
			}
		}

		internal void WindowTitleAvailable(string windowTitleFromServer)
		{
			// Check if the engine has a diferent window title to the one passed here
			if (windowTitleFromServer != DiskStore.Instance.WindowTitle)
			{
				// Save it to disk
				DiskStore.Instance.WindowTitle = windowTitleFromServer;
				// Indicate to the users that it changed (pass to TestingEngine, which will raise an event);
				TestingEngine.Instance.OnWindowTitleChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the window title and subsitutes the values for the special tokens
		/// </summary>
		internal string GetWindowTitle()
		{
			string title = DiskStore.Instance.WindowTitle;
			// An empty stored title falls back to the token template, so the tokens below are
			// still filled in.
			if (title == null || title == string.Empty)
			{
				title = Constants.DefaultWindowTitle;
			}

			Assembly assembly = Assembly.GetExecutingAssembly();

			title = title.Replace("[Company]", WindowTitleRes.Company);
			title = title.Replace("[Application]", WindowTitleRes.Application);
			// Only Major.Minor goes here, e.g. version 4.0.1110.0 gives "4.0". Build is a separate
			// token.
			title = title.Replace("[Version]", assembly.GetName().Version.Major.ToString(System.Globalization.CultureInfo.CurrentCulture) + "." + assembly.GetName().Version.Minor.ToString(System.Globalization.CultureInfo.CurrentCulture));
			title = title.Replace("[Build]", assembly.GetName().Version.Build.ToString(System.Globalization.CultureInfo.CurrentCulture));

			return title;
		}
	}

}
