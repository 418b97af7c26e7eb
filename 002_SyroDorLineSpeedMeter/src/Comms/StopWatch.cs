using System;
using System.Diagnostics;

namespace SyroDor.LineSpeedMeter.Comms
{
	/// <summary>
	/// Stopwatch using ticks for better accuracy
	/// </summary>
	class StopWatch
	{

		/// <summary>
		/// This flag, not Stopwatch.IsRunning, is what Start, Stop and ElapsedTicks check.
		/// </summary>
		private bool stopWatchRunning;
		private Stopwatch stopWatch;

		/// <summary>
		/// Starts the StopWatch. Throws an InvalidOperationException if it is running
		/// </summary>
		public void Start()
		{
			// If we're already running, throw an exception
			if (stopWatchRunning)
			{
				throw (new InvalidOperationException("The stop watch is currently running and cannot be restarted unless it is stopped."));
			}

			// Start the clock from zero, so Stop returns the time of this run alone
			stopWatch.Restart();
			stopWatchRunning = true;
		}

		/// <summary>
		/// Stops the StopWatch and returns a quadword of the time elpased in Ticks.
		/// Throws an InvalidOperationException if it is not running.
		/// </summary>
		/// <returns>Returns the time elapsed during the StopWatch 
		/// running, in Ticks. Resolution is dependent on <see cref="Frequency"/>.
		/// </returns>
		public long Stop()
		{
			// If we're not running, throw an exception
			if (!stopWatchRunning)
			{
				throw (new InvalidOperationException("The stop watch is not currently running and therefore cannot be stopped."));
			}

			// Return the value
			stopWatchRunning = false;
			stopWatch.Stop();
			// These are Stopwatch ticks, not DateTime ticks. Divide by Frequency to get seconds.
			return (stopWatch.ElapsedTicks);
		}


		/// <summary>
		/// Retrieves the elapsed time without stopping the StopWatch.
		/// This method can be useful for determining the progress of a StopWatch test
		/// towards a threshold condition, and is a means of implementing user cancelling
		/// without having to use multi-threading..
		/// </summary>
		public long ElapsedTicks
		{
			get
			{
				if (!stopWatchRunning)
				{
					throw (new InvalidOperationException("The stop watch is not currently running and the elapsed time cannot be retrieved."));
				}
				return stopWatch.ElapsedTicks;
			}
		}


		/// <summary>
		/// Gets the frequency of 1 StopWatch tick, i.e. the number of ticks per
		/// second. When calculating the time from the value of the ticks, you
		/// must divide by this value to convert to seconds
		/// </summary>
		public static long Frequency
		{
			get
			{
				return Stopwatch.Frequency;
			}
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public StopWatch()
		{
			// Create a new stopwatch
			stopWatch = new Stopwatch();
		}


	}

}
