/*
 * A message record with an id, text, link, acknowledgement flag and received date, ordered by
 * received date.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	[Serializable]
	public class Message :  IComparable<Message>
	{
		int messageId;
		string text;
		string messageUri;
		bool acknowledged;
		DateTime receivedDate;
		public Message ()
		{
		}

		public bool Acknowledged
		{
			get { return acknowledged; }
			set { acknowledged = value; }
		}

		public int MessageId
		{
			get { return messageId; }
			set { messageId = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string MessageUri
		{
			get { return messageUri; }
			set { messageUri = value; }
		}

		public DateTime ReceivedDate
		{
			get { return receivedDate; }
			set { receivedDate = value; }
		}

		public override string ToString()
		{
			// Formatted with invariant culture; the received date is not part of the text.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Id: {0}, Ack: {1}, Text: {2}, Uri: {3}", this.MessageId, this.acknowledged, this.text, this.messageUri);
		}

		#region IComparable<Message> Members

		public int CompareTo(Message other)
		{
			// Earlier received dates sort first, so List.Sort gives oldest first; a null other
			// throws NullReferenceException.
			return this.receivedDate.CompareTo(other.receivedDate);
		}

		#endregion
	}
}
