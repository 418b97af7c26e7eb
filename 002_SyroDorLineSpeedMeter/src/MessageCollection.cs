/*
 * A list of messages that can pick out unacknowledged ones and print one message per line.
 */
using System;

namespace SyroDor.LineSpeedMeter
{
	[Serializable]
	public class MessageCollection : System.Collections.Generic.List<Message> 
	{
		public MessageCollection GetUnacknowledged()
		{
			// The result is a new list holding the same Message objects, so acknowledging one
			// through it changes the original.
			MessageCollection messages = new MessageCollection();
			foreach (Message message in this)
			{
				if (! message.Acknowledged)
				{
					messages.Add(message);
				}
			}
			return messages;
		}

		public override string ToString()
		{
			string toReturn = "";
			foreach (Message message in this)
			{
				toReturn += message.ToString() + "\r\n";
			}
			return toReturn;
		}
	}
}
