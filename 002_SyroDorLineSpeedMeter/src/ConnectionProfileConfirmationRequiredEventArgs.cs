/*
 * Event data asking whether to move from the current connection profile to a new one, with both
 * descriptions, whether the user must decide, and whether the use-existing choices should be
 * offered.
 */
using System;
using SyroDor.LineSpeedMeter.LsmServer;

namespace SyroDor.LineSpeedMeter
{
	public class ConnectionProfileConfirmationRequiredEventArgs : EventArgs
	{
		bool userInterventionRequired;
		bool showUseExistingButtons;
		/// <summary>
		/// Both descriptions start empty, so the parameterless constructor never leaves them null;
		/// the four-argument constructor stores whatever it is given, null included.
		/// </summary>
		string newProfileDescription = string.Empty;
		string currentProfileDescription = string.Empty;

		public ConnectionProfileConfirmationRequiredEventArgs()
		{
		}

		public ConnectionProfileConfirmationRequiredEventArgs(bool userInterventionRequired, string currentProfileDescription, string newProfileDescription, bool showUseExistingButtons)
		{
			this.userInterventionRequired = userInterventionRequired;
			this.currentProfileDescription = currentProfileDescription;
			this.newProfileDescription = newProfileDescription;
			this.showUseExistingButtons = showUseExistingButtons;
		}

		public string NewProfileDescription
		{
			get { return newProfileDescription; }
			set { newProfileDescription = value; }
		}

		public string CurrentProfileDescription
		{
			get { return currentProfileDescription; }
			set { currentProfileDescription = value; }
		}

		public bool UserInterventionRequired
		{
			get { return userInterventionRequired; }
			set { userInterventionRequired = value; }
		}

		public bool ShowUseExistingButtons
		{
			get { return showUseExistingButtons; }
			set { showUseExistingButtons = value; }
		}
	}
}
