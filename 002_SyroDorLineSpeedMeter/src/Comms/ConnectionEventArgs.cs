using System;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class ConnectionEventArgs : CommsEventEventArgs
	{
		/// <summary>
		/// The period argument is stored as the time index in ticks.
		/// </summary>
		public ConnectionEventArgs(CommsEventType type, long period, int eventNumber) : base(type, period, eventNumber)
		{
		}
	}
}
