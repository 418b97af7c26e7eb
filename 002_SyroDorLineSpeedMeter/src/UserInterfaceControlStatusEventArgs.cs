/*
 * Flags telling the user interface which buttons to disable and which windows to hide.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	public class UserInterfaceControlStatusEventArgs : EventArgs
	{
		bool disableManualTestButton;
		bool disableProfilePageButton;
		bool disableResultsPageButton;
		/// <summary>
		/// By default all three buttons stay enabled and both windows hidden, so a consumer given a
		/// fresh instance shows no log or analysis window.
		/// </summary>
		bool hideLogWindow = true;
		bool hideDetailedAnalysisWindow = true;

		public bool DisableManualTestButton
		{
			get { return disableManualTestButton; }
			set { disableManualTestButton = value; }
		}

		public bool DisableProfilePageButton
		{
			get { return disableProfilePageButton; }
			set { disableProfilePageButton = value; }
		}

		public bool DisableResultsPageButton
		{
			get { return disableResultsPageButton; }
			set { disableResultsPageButton = value; }
		}

		public bool HideLogWindow
		{
			get { return hideLogWindow; }
			set { hideLogWindow = value; }
		}

		public bool HideDetailedAnalysisWindow
		{
			get { return hideDetailedAnalysisWindow; }
			set { hideDetailedAnalysisWindow = value; }
		}
	}
}
