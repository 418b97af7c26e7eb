/*
 * Defines event-argument types that report how named operations finished and which speed results
 * are the latest. Six completion classes share one shape: a success flag and an optional
 * exception, both set by the constructor and writable afterwards. The speed-results class carries
 * three nullable numbers, so a missing measurement can be told apart from a zero. No type checks
 * its input or ties the flag to the exception, so a failure can arrive with a null exception.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// Sets the pattern that the five completion classes below repeat member for member; only the
	/// class name differs.
	/// </summary>
	public class SendMessageCompletedEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are stored as given; pass null for exception when there is no error to
		/// report.
		/// </summary>
		public SendMessageCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		/// <summary>
		/// Takes its value from the constructor argument, and the public setter lets any code
		/// holding the instance change it after construction.
		/// </summary>
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	/// <summary>
	/// Same shape as SendMessageCompletedEventArgs, reporting the outcome of delaying a new-version
	/// download.
	/// </summary>
	public class DelayDownloadOfNewVersionCompletedEventArgs : EventArgs
	{
		public DelayDownloadOfNewVersionCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	public class DisableTestingForThisProfileCompletedEventArgs : EventArgs
	{
		public DisableTestingForThisProfileCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	/// <summary>
	/// Same shape as SendMessageCompletedEventArgs, for confirming a periodic connection profile.
	/// </summary>
	public class ConfirmPeriodicConnectionProfileCompletedEventArgs : EventArgs
	{
		public ConfirmPeriodicConnectionProfileCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	public class AcknowledgeMessageCompletedEventArgs : EventArgs
	{
		public AcknowledgeMessageCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	/// <summary>
	/// Same shape as SendMessageCompletedEventArgs, for saving perception results.
	/// </summary>
	public class SavePerceptionResultsCompletedEventArgs : EventArgs
	{
		public SavePerceptionResultsCompletedEventArgs(bool completedSuccessfully, Exception exception)
		{
			this.completedSuccessfully = completedSuccessfully;
			this.exception = exception;
		}

		private Exception exception;
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		private bool completedSuccessfully = true;
		public bool CompletedSuccessfully
		{
			get { return completedSuccessfully; }
			set { completedSuccessfully = value; }
		}
	}

	public class LastSpeedResultsAvailableEventArgs : EventArgs
	{
		/// <summary>
		/// Arguments run download, upload, latency, while the fields are assigned in a different
		/// order. For example, (5000.0, 1000.0, null) gives a download of 5000, an upload of 1000
		/// and no latency.
		/// </summary>
		public LastSpeedResultsAvailableEventArgs(Double? lastDownloadSpeedResultKBitsPerSec, Double? lastUploadSpeedResultKBitsPerSec, Double? lastLatencySpeedResultMSecs)
		{
			this.lastUploadSpeedResultKBitsPerSec = lastUploadSpeedResultKBitsPerSec;
			this.lastDownloadSpeedResultKBitsPerSec = lastDownloadSpeedResultKBitsPerSec;
			this.lastLatencySpeedResultMSecs = lastLatencySpeedResultMSecs;
		}

		/// <summary>
		/// Null means no upload result is available. Values pass through unchanged, with no unit
		/// conversion or range check.
		/// </summary>
		private Double? lastUploadSpeedResultKBitsPerSec;
		public Double? LastUploadSpeedResultKBitsPerSec
		{
			get { return lastUploadSpeedResultKBitsPerSec; }
			set { lastUploadSpeedResultKBitsPerSec = value; }
		}

		private Double? lastDownloadSpeedResultKBitsPerSec;
		public Double? LastDownloadSpeedResultKBitsPerSec
		{
			get { return lastDownloadSpeedResultKBitsPerSec; }
			set { lastDownloadSpeedResultKBitsPerSec = value; }
		}

		private Double? lastLatencySpeedResultMSecs;
		public Double? LastLatencySpeedResultMSecs
		{
			get { return lastLatencySpeedResultMSecs; }
			set { lastLatencySpeedResultMSecs = value; }
		}
	}
}
