using System;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class ConnectionEventArgs : CommsEventEventArgs
	{
		/// <summary>
		/// The time index is in ticks.
		/// </summary>
		public ConnectionEventArgs(CommsEventType type, long timeIndexTicks, int eventNumber) : base(type, timeIndexTicks, eventNumber)
		{
		}
	}
}
