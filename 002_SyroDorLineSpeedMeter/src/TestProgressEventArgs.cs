/*
 * Progress report for a running test: a message, phase counters and two percentages.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	public class TestProgressEventArgs : EventArgs
	{
		string message;
		int overallProgress;
		int testProgress;
		int phase;
		int totalPhases;

		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		public int TestProgress
		{
			get { return testProgress; }
			set
			{
				// Rejects values outside 0 to 100 with ArgumentOutOfRangeException, unlike
				// OverallProgress, which clamps.
				if (value > 100 || value < 0)
				{
					throw new ArgumentOutOfRangeException("TestProgress", "The test progress must be between 0 and 100");
				}
				testProgress = value;
			}
		}

		public int OverallProgress
		{
			get { return overallProgress; }
			set
			{
				// Clamps instead of throwing: 120 is stored as 100 and -5 as 0.
				if (value > 100)
				{
					value = 100;
				}
				if (value < 0)
				{
					value = 0;
				}
				overallProgress = value;
			}
		}

		public int Phase
		{
			get { return phase; }
			set { phase = value; }
		}

		public int TotalPhases
		{
			get { return totalPhases; }
			set { totalPhases = value; }
		}
	}
}
