/*
 * Comms event that also carries the exception behind a failure.
 */
using System;

namespace SyroDor.LineSpeedMeter.Comms
{
	[Serializable]
	public class ErrorEventArgs : CommsEventEventArgs
	{
		Exception exception;

		public ErrorEventArgs()
		{
		}

		public ErrorEventArgs(CommsEventType type, long timeIndexTicks, int eventNumber, Exception exception) : base(type, timeIndexTicks, eventNumber)
		{
			this.exception = exception;
		}

		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		/// <summary>
		/// Adds the exception message only when one is set, so an event built without an exception
		/// prints like the base event.
		/// </summary>
		public override string ToString()
		{
			if (exception != null)
				return base.ToString()+ " Message:" + exception.Message;

			return base.ToString();
		}
	}
}
