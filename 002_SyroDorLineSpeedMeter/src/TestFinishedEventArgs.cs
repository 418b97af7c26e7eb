/*
 * Carries, for a finished test, whether that test was a manual speed test rather than one started
 * automatically.
 */
using System;

using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Store;

namespace SyroDor.LineSpeedMeter
{
	public class TestFinishedEventArgs : EventArgs
	{
		private bool manualSpeedTest = false;

		public TestFinishedEventArgs(bool manualSpeedTest)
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
