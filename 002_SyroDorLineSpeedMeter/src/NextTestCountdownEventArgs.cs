/*
 * Countdown data for the next speed test: its local time and the time remaining.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	public class NextTestCountdownEventArgs : EventArgs
	{
		TimeSpan timeUntilNextTest;
		DateTime timeOfNextTest;

		public NextTestCountdownEventArgs(DateTime timeOfNextTest)
		{
			this.timeOfNextTest = timeOfNextTest;
			// Remaining time is fixed at construction and is negative if the test time has already
			// passed.
			TimeUntilNextTest = timeOfNextTest - DateTime.Now;
		}

		public TimeSpan TimeUntilNextTest
		{
			get { return timeUntilNextTest; }
			set { timeUntilNextTest = value; }
		}

		public DateTime TimeOfNextTest
		{
			get { return timeOfNextTest; }
			set { timeOfNextTest = value; }
		}
	}
}
