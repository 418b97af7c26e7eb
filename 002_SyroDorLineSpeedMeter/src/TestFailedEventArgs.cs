/*
 * Carries, for a failed test, whether that test was a manual speed test or one the program started
 * itself.
 */
using System;

using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Store;

namespace SyroDor.LineSpeedMeter
{
	public class TestFailedEventArgs : EventArgs
	{
		private bool manualSpeedTest = false;

		public TestFailedEventArgs(bool manualSpeedTest)
		{
			this.manualSpeedTest = manualSpeedTest;
		}

		public bool ManualSpeedTest
		{
			get { return manualSpeedTest; }
			set { manualSpeedTest = value; }
		}
	}
}
