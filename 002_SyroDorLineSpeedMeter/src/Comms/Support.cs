using System;
using System.Text;
using System.Threading;

namespace SyroDor.LineSpeedMeter.Comms
{
	/// <summary>
	/// Contains helpers for the Comms class
	/// </summary>
	public class Support
	{
		private static string randomData = "";
		private static int RandomDataPoolSize = 1000000;
		private static Timer clearMemoryTimer;
		private static int RandomPoolLingerPeriod = 60000;
		private static readonly object randomDataLock = new object();
		private static Random random;

		static Support()
		{
			// Seeded from the clock. Two generators made within the same tick share a seed, but
			// only this one static instance exists.
			random = new Random((int)DateTime.Now.Ticks);
			// The pool starts empty. This only arms the timer that clears it.
			ResetTimer();
		}

        private static void GenerateRandomStringPool()
        {
            // Clearing first means the loop below builds a new 1000-character block and does not
            // append to the old pool.
            randomData = "";	// Ensure it doesn't try to use existing data!

            // The capacity rounds down to a whole number of 1000-character blocks.
            StringBuilder sb = new StringBuilder(RandomDataPoolSize / 1000 * 1000);

            for (int i = 0; i < 1000; i++)
            {
                randomData += "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring((int)(random.NextDouble() * ("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ").Length), 1);
            }
            // The <= adds one extra block, so the pool is at least RandomDataPoolSize long. With
            // the default 1000000 that gives 1001 blocks = 1001000 characters, which leaves room
            // for the random offset.
            for (int i = 0; i <= RandomDataPoolSize / 1000; i++)
            {
                sb.Append(randomData);
            }


            randomData = sb.ToString();
        }


		/// <summary>
		/// Returns a random string
		/// </summary>
		/// <param name="stringLength">The length of the string to return</param>
		public static string GetRandomString(int stringLength)
		{
			try
			{
				lock (randomDataLock)
				{
					if (stringLength > RandomDataPoolSize)
					{
						// The pool grows to fit the largest request seen and never shrinks back.
						RandomDataPoolSize = stringLength;
					}

					if (String.IsNullOrEmpty(randomData) || randomData.Length < stringLength)
					{
						GenerateRandomStringPool();
					}

					// Random.Next(n) returns 0..n-1, so the slice fits. If stringLength equals the
					// pool length, n is 0 and Next returns 0. A negative stringLength throws.
					return randomData.Substring(random.Next(randomData.Length - stringLength), stringLength);
				}
			}
			finally
			{
				// Runs even when an exception is thrown, so each use keeps the pool alive for
				// another linger period.
				ResetTimer();
			}
		}

		private static void ResetTimer()
		{
			if (clearMemoryTimer != null)
			{
				clearMemoryTimer.Dispose();
			}
			TimerCallback timerCallback = new TimerCallback(EmptyRandomStringPool);
			// One-shot timer: it fires once after RandomPoolLingerPeriod (60 s) with no repeat.
			clearMemoryTimer = new Timer(timerCallback, null, RandomPoolLingerPeriod, Timeout.Infinite);
		}

		private static void EmptyRandomStringPool(object state)
		{
			lock (randomDataLock)
			{
				// Takes the same lock as GetRandomString, so a read cannot see the pool half
				// cleared.
				randomData = "";		// Allows for it to be GCd
			}
		}

		/// <summary>
		/// Builds an HTTP POST request from the header template, padded with random data
		/// up to the size of the payload
		/// </summary>
		/// <param name="httpPostHeader">The header template</param>
		/// <param name="uri">The address the request is sent to</param>
		/// <param name="sizeOfPayload">The total size of the request</param>
		/// <param name="usingAProxy">True when the request goes through a proxy</param>
		public static string GetHttpPostRequest(string httpPostHeader, Uri uri, int sizeOfPayload, bool usingAProxy)
		{
			string endPoint;
			if (usingAProxy)
			{
				// Through a proxy the request line needs the absolute URI. A direct request uses
				// only the path and query.
				endPoint = uri.ToString();
			}
			else
			{
				endPoint = uri.PathAndQuery;
			}
			endPoint = endPoint.Replace(" ", "%20");

			string header = httpPostHeader;
			header = header.Replace("[ENDPOINT]", endPoint);
			header = header.Replace("[HOST]", uri.Host);
			header = header.Replace("[SIZEOFPAYLOAD]", sizeOfPayload.ToString());

			// The padding makes header + padding + CRLF come to exactly sizeOfPayload characters.
			// For example, 1000 with a 200-character header gives 798 + 2. If the header is longer
			// than sizeOfPayload - 2, the length is negative and the call throws.
			return header + GetRandomString(sizeOfPayload - header.Length - 2) + "\r\n";
		}

		/// <summary>
		/// Builds an HTTP GET request from the header template
		/// </summary>
		/// <param name="httpGetHeader">The header template</param>
		/// <param name="uri">The address the request is sent to</param>
		/// <param name="usingAProxy">True when the request goes through a proxy</param>
		public static string GetHttpGetRequest(string httpGetHeader, Uri uri, bool usingAProxy)
		{
			string endPoint;
			if (usingAProxy)
			{
				endPoint = uri.ToString();
			}
			else
			{
				endPoint = uri.PathAndQuery;
			}
			endPoint = endPoint.Replace(" ", "%20");

			string header = httpGetHeader;
			header = header.Replace("[ENDPOINT]", endPoint);
			header = header.Replace("[HOST]", uri.Host);
			return header;
		}
	}
}
