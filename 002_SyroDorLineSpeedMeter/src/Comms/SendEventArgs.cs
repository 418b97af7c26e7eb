/*
 * Comms event for sending progress, holding the bytes sent so far and the total due, both appended
 * to the base text.
 */
using System;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class SendEventArgs : CommsEventEventArgs
	{
		int totalBytesSent;
		int totalBytesToBeSent;

		public SendEventArgs ()
		{
		}

		/// <summary>
		/// The time index is in ticks; the two byte counts give progress, for
		/// example 512 of 2048.
		/// </summary>
		public SendEventArgs(CommsEventType type, long timeIndexTicks, int eventNumber, int totalBytesSent, int totalBytesToBeSent) : base(type, timeIndexTicks, eventNumber)
		{
			this.totalBytesSent = totalBytesSent;
			this.totalBytesToBeSent = totalBytesToBeSent;
		}

		public int TotalBytesSent
		{
			get { return totalBytesSent; }
			set { totalBytesSent = value; }
		}

		public int TotalBytesToBeSent
		{
			get { return totalBytesToBeSent; }
			set { totalBytesToBeSent = value; }
		}

		public override string ToString()
		{
			// For 512 of 2048 this appends "512 bytes sent, 2048 total bytes to be sent" after the
			// base text.
			return base.ToString() + totalBytesSent + " bytes sent, " + totalBytesToBeSent + " total bytes to be sent";
		}

		public override string ToString(bool includeTicks)
		{
			// Same suffix, after the base text with or without raw ticks.
			return base.ToString(includeTicks) + totalBytesSent + " bytes sent, " + totalBytesToBeSent + " total bytes to be sent";
		}
	}
}
