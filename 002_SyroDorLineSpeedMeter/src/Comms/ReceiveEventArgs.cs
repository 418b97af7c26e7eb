/*
 * Comms event for a read, holding the byte count of that read and the running total, and appending
 * both to the base text.
 */
using System;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class ReceiveEventArgs : CommsEventEventArgs
	{
		int bytesReceived;
		int totalBytesReceived;

		public ReceiveEventArgs()
		{
		}

		/// <summary>
		/// The time index is in ticks; bytesReceived is this read and
		/// totalBytesReceived the running sum.
		/// </summary>
		public ReceiveEventArgs(CommsEventType type, long timeIndexTicks, int eventNumber, int bytesReceived, int totalBytesReceived) : base(type, timeIndexTicks, eventNumber)
		{
			this.bytesReceived = bytesReceived;
			this.totalBytesReceived = totalBytesReceived;
		}

		public int BytesReceived
		{
			get { return bytesReceived; }
			set { bytesReceived = value; }
		}

		public int TotalBytesReceived
		{
			get { return totalBytesReceived; }
			set { totalBytesReceived = value; }
		}

		public override string ToString()
		{
			// Appends both counts to the base text, for example "512 bytes received, 2048 total
			// bytes received" after the event number and type.
			return base.ToString() + bytesReceived + " bytes received, " + totalBytesReceived + " total bytes received";
		}

		public override string ToString(bool includeTicks)
		{
			// Same suffix as ToString(), after the base text with or without raw ticks.
			return base.ToString(includeTicks) + bytesReceived + " bytes received, " + totalBytesReceived + " total bytes received";
		}
	}
}
