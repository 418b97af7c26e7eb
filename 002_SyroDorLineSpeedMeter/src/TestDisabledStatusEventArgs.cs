/*
 * Carries whether testing is disabled; the field default is overwritten by the only constructor.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	public class TestDisabledStatusEventArgs : EventArgs
	{
		bool testingDisabled = true;

		public TestDisabledStatusEventArgs(bool testingDisabled)
		{
			this.testingDisabled = testingDisabled;
		}

		public bool TestingDisabled
		{
			get { return testingDisabled; }
			set { testingDisabled = value; }
		}
	}
}
