/*
 * Base record for one comms event: its kind, a sequence number and a stopwatch tick time,
 * formatted as seconds for logs, with the raw ticks optionally shown.
 */
using System;
using System.Globalization;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class CommsEventEventArgs : EventArgs
	{
		long timeIndexTicks;
		int eventNumber;

		CommsEventType type;

		public CommsEventEventArgs()
		{
		}

		public CommsEventEventArgs(CommsEventType type, long timeIndexTicks, int eventNumber)
		{
			this.timeIndexTicks = timeIndexTicks;
			this.type = type;
			this.eventNumber = eventNumber;
		}

		public CommsEventType Type
		{
			get { return type; }
			set { type = value; }
		}

		public long TimeIndexTicks
		{
			get { return timeIndexTicks; }
			set { timeIndexTicks = value; }
		}

		public int EventNumber
		{
			get { return eventNumber; }
			set { eventNumber = value; }
		}

		public override string ToString()
		{
			// Seconds are ticks divided by StopWatch.Frequency; for example 2500000 ticks at a
			// frequency of 10000000 with event 3 gives "0.250000000 secs 3) " then the type name
			// and a trailing comma.
			return ((double)timeIndexTicks/StopWatch.Frequency).ToString("0.000000000",CultureInfo.CurrentCulture) + 
				" secs " + 
				eventNumber.ToString(CultureInfo.CurrentCulture) + 
				") " + type.ToString() + ", ";
		}

		/// <summary>
		/// True puts the raw ticks and the frequency, comma separated, before the seconds; false
		/// yields the ToString() text.
		/// </summary>
		public virtual string ToString(bool includeTicks)
		{
			if (includeTicks)
				return timeIndexTicks.ToString() + ", " + 
					StopWatch.Frequency.ToString() + ", " +
					((double)timeIndexTicks/StopWatch.Frequency).ToString("0.000000000",CultureInfo.CurrentCulture) + 
					" secs " + 
					eventNumber.ToString(CultureInfo.CurrentCulture) + ") " + 
					type.ToString() +
					", ";

			return ToString();
		}
	}
}
