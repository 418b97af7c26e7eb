/*
 * Collects comms events in order, traces each added event, and joins them into text, one CR LF
 * terminated line per event.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace SyroDor.LineSpeedMeter.Comms
{
	class CommsEventCollection : List<CommsEventEventArgs>
	{
		/// <summary>
		/// Hides List.Add rather than overriding it, so only calls made through this type are
		/// traced.
		/// </summary>
		public void Add(CommsEventEventArgs e)
		{			
			base.Add(e);
			Trace.WriteLine(e);
		}

		public override string ToString()
		{
			string toReturn = string.Empty;
			foreach (CommsEventEventArgs e in this)
			{
				toReturn += e.ToString() + "\r\n";
			}
			return toReturn;
		}

		public string ToString(bool includeTicks)
		{
			string toReturn = string.Empty;
			foreach (CommsEventEventArgs e in this)
			{
				toReturn += e.ToString(includeTicks) + "\r\n";
			}
			return toReturn;
		}
	}
}
