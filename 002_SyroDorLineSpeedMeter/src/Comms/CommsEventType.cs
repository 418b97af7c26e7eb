using System;


namespace SyroDor.LineSpeedMeter.Comms
{
	/// <summary>
	/// The types of event that can occur during communications
	/// </summary>
	[System.Serializable()]
	public enum CommsEventType
	{
		/// <summary>
		/// A connection has been requested
		/// </summary>
		ConnectionRequested = 0,
		/// <summary>
		/// A connection has been established
		/// </summary>
		ConnectionEstablished = 1,
		/// <summary>
		/// A connection was closed
		/// </summary>
		ConnectionClosed = 2,
		/// <summary>
		/// Sending has started
		/// </summary>
		SendStarted = 10,
		/// <summary>
		/// Sending is in progress
		/// </summary>
		SendProgress = 11,
		/// <summary>
		/// Sending has completed
		/// </summary>
		SendCompleted = 12,
		/// <summary>
		/// Receiving has started
		/// </summary>
		ReceiveStarted = 20,
		/// <summary>
		/// Receiving is in progress
		/// </summary>
		ReceiveProgress = 21,
		/// <summary>
		/// Receiving has completed
		/// </summary>
		ReceiveCompleted = 22,
		/// <summary>
		/// There was an error while connecting
		/// </summary>
		ErrorConnecting = 30,
		/// <summary>
		/// There was an error while sending
		/// </summary>
		ErrorSending = 31,
		/// <summary>
		/// There was an erro while receiving
		/// </summary>
		ErrorReceiving = 32,
		/// <summary>
		/// There was an error while closing
		/// </summary>
		ErrorClosing = 33,
		/// <summary>
		/// Unknown error
		/// </summary>
		ErrorUnknown = 34,
		/// <summary>
		/// Timed out while sending
		/// </summary>
		ErrorTimedOutSending = 35,
		/// <summary>
		/// Timed out while receiving
		/// </summary>
		ErrorTimedOutReceiving = 36,
		/// <summary>
		/// Timed out while connecting
		/// </summary>
		ErrorTimedOutConnecting = 37,
		/// <summary>
		/// The code had to terminate at this stage
		/// </summary>
		TerminatedByCode = 40,
		/// <summary>
		/// The user decided to cancel the test
		/// </summary>
		TerminatedByUser = 41
	}


}
