using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Threading;
using SyroDor.LineSpeedMeter.Store;
using SyroDor.LineSpeedMeter.LsmServer;


namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// Provides an interfacing between the LSM engine and the web. Wraps the basic soap
	/// methods for LSM into a single method and adds a retry mechanism
	/// </summary>
	internal class SoapInterfacing
	{
		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool AcknowledgedMessageCall(string lineSpeedMeterId, LsmServer.Version version, int messageId);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool ConfirmProfileConfirmationCall(string lineSpeedMeterId, LsmServer.Version version, long timeToNextProfileConfirmationMSecs);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool ConfirmationPeriodicConnectionProfileCall(string lineSpeedMeterId, LsmServer.Version version, long timeToNextReminderMSecs);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool DelayGettingNewVersionCall(string lineSpeedMeterId, LsmServer.Version version, long timeToNextReminderMSecs);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool DetailedAnalysisCall(string lineSpeedMeterId, LsmServer.Version version, SpeedResult[][] downloadResult, SpeedResult[][] uploadResult, HostInfo hostInfo, byte[] md5);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool DisableTestingCall(string lineSpeedMeterId, LsmServer.Version version);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate DnsStatus GetDnsStatusCall(string lineSpeedMeterId, LsmServer.Version version, DnsResult[] dnsResult, HostInfo hostInfo);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate PerceptionStatus GetPerceptionStatusCall(string lineSpeedMeterId, LsmServer.Version version, LsmServer.PerceptionResult perceptionResult);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate TestingParameters GetSpeedStatusCall(string lineSpeedMeterId, LsmServer.Version version, SpeedResult[] downloadResult, SpeedResult[] uploadResult, SpeedResult[] parallelDownloadResult, SpeedResult[] parallelUploadResult, LatencyResult[] latencyResult, LsmServer.ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, byte[] md5, bool scheduledTest);

		/// <summary>
		/// A delegate, which will be set to point to the appropriate soap function each iteration,
		/// with this constructor
		/// </summary>
		internal delegate bool SendFeedbackCall(string lineSpeedMeterId, LsmServer.Version version, string name, string emailAddress, string message);

		/// <summary>
		/// Indicates that a soap call is being made
		/// </summary>
		public delegate void SoapCallProgress(object sender, SoapCallEventArgs e);

		/// <summary>
		/// Contains the current number of hundredths when a failure happens, the tick counter indicates
		/// every hundredth
		/// </summary>
		public delegate void SoapCallFailedFeedback(object sender, SoapCallFailedEventArgs e);



		/// <summary>
		/// One static proxy is shared by every instance. Each constructor overwrites its Timeout,
		/// Url and Proxy, so the last settings applied win for all callers.
		/// </summary>
		private static LsmSoapApi lsmServer = new LsmSoapApi();

		public SoapInterfacing()
		{

			// The SOAP timeout is re-read from the store each time an instance is built, so
			// changes take effect on the next construction.
			lsmServer.Timeout = DiskStore.Instance.SoapTimeoutPeriodMSecs;


			// Only sets the URL if it is not the default, we rely on the WSDL proxy for the default
			// (this saves us having to update the source when it changes)
			if (TestingEngine.soapEndPoint != String.Empty)
			{
				lsmServer.Url = TestingEngine.soapEndPoint;
			}
			else
			{
				lsmServer.Url = Constants.SoapEndPoint;
			}

			if (DiskStore.Instance.ProxyServer != String.Empty)
			{
				// ProxyPort.Value throws if a proxy server is stored without a port.
				lsmServer.Proxy = new WebProxy(DiskStore.Instance.ProxyServer, DiskStore.Instance.ProxyPort.Value);

			}
			else
			{
				lsmServer.Proxy = null;
			}
		}

		/// <summary>
		/// Performs a standard soap call
		/// </summary>
		internal TestingParameters GetSpeedStatus(string lineSpeedMeterId, LsmServer.Version version, SpeedResult[] downloadResults, SpeedResult[] uploadResults, SpeedResult[] parallelDownloadResults, SpeedResult[] parallelUploadResults, LatencyResult[] latencyResults, LsmServer.ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, bool scheduledTest, bool raiseProgressEvents)
		{
			// Need to md5 the hostinfo
			byte[] md5 = HashHostInfo(hostInfo);

			// Perform the call that needs wrapping
			GetSpeedStatusCall soapCall = new GetSpeedStatusCall(lsmServer.GetSpeedStatus);
			return (TestingParameters)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, downloadResults, uploadResults, parallelDownloadResults, parallelUploadResults, latencyResults, exceptionInfos, interferingProcesses, hostInfo, md5, scheduledTest);
		}

		internal bool DetailedAnalysis(string lineSpeedMeterId, LsmServer.Version version, SpeedResult[][] downloadResults, SpeedResult[][] uploadResults, HostInfo hostInfo, bool raiseProgressEvents)
		{
			// Need to md5 the hostinfo
			byte[] md5 = HashHostInfo(hostInfo);

			// Perform the call that needs wrapping
			DetailedAnalysisCall soapCall = new DetailedAnalysisCall(lsmServer.DetailedAnalysis);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, downloadResults, uploadResults, hostInfo, md5);
		}

		/// <summary>
		/// The MD5 hash of the host info as BinaryFormatter serializes it
		/// </summary>
		private static byte[] HashHostInfo(HostInfo hostInfo)
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, hostInfo);
			// Rewound, so the hash is that of the serialized host info
			memoryStream.Position = 0;
			MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
			byte[] md5 = md5Provider.ComputeHash(memoryStream);
			memoryStream.Close();
			return md5;
		}




		internal bool DelayGettingNewVersion(string lineSpeedMeterId, LsmServer.Version version, long timeToNextReminderMSecs, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			DelayGettingNewVersionCall soapCall = new DelayGettingNewVersionCall(lsmServer.DelayGettingNewVersion);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, timeToNextReminderMSecs);
		}

        internal bool ConfirmationPeriodicConnectionProfile(string lineSpeedMeterId, LsmServer.Version version, long profileConfirmationMSecs, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			ConfirmationPeriodicConnectionProfileCall soapCall = new ConfirmationPeriodicConnectionProfileCall(lsmServer.ConfirmationPeriodicConnectionProfile);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, profileConfirmationMSecs);
		}

		internal PerceptionStatus GetPerceptionStatus(string lineSpeedMeterId, LsmServer.Version version, LsmServer.PerceptionResult perceptionResult, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			GetPerceptionStatusCall soapCall = new GetPerceptionStatusCall(lsmServer.GetPerceptionStatus);
			return (PerceptionStatus)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, perceptionResult);
		}

		internal DnsStatus GetDnsStatus(string lineSpeedMeterId, LsmServer.Version version, DnsResult[] dnsResult, HostInfo hostInfo, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			GetDnsStatusCall soapCall = new GetDnsStatusCall(lsmServer.GetDnsStatus);
			return (DnsStatus)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, dnsResult, hostInfo);
		}

        internal bool DisableTesting(string lineSpeedMeterId, LsmServer.Version version, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			DisableTestingCall soapCall = new DisableTestingCall(lsmServer.DisableTesting);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version);
		}

		internal bool AcknowledgedMessage(string lineSpeedMeterId, LsmServer.Version version, int messageId, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			AcknowledgedMessageCall soapCall = new AcknowledgedMessageCall(lsmServer.AcknowledgedMessage);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, messageId);
		}

        internal bool SendFeedback(string lineSpeedMeterId, LsmServer.Version version, string name, string emailAddress, string message, bool raiseProgressEvents)
		{
			// Perform the call that needs wrapping
			SendFeedbackCall soapCall = new SendFeedbackCall(lsmServer.SendFeedback);
			return (bool)PerformSoapCall(raiseProgressEvents, soapCall, lineSpeedMeterId, version, name, emailAddress, message);
		}

		/// <summary>
		/// A generic soap call that encapsolates the retry and delay logic
		/// </summary>
		private object PerformSoapCall(bool raiseProgressEvents, Delegate theSoapCall, params object[] args)
		{
			// This shared static flag is cleared at the start of every call, so a cancel made
			// before this point is lost. One call also clears a cancel meant for another.
			testCancelled = false;
			// Need to repeat this loop for the number of retries
			for (int count = 0; count < DiskStore.Instance.SoapRetryCount; count++)
			{
				try
				{
					// If the person had decided to cancel, don't continue
					if (testCancelled)
					{
						// Setting count to the limit makes the catch's last-attempt check false,
						// so no retry wait happens and the exception is rethrown.
						count = DiskStore.Instance.SoapRetryCount;		// This ensures if this was the last attempt we don't pause
						throw (new System.Reflection.TargetInvocationException("The test was cancelled by the user.", null));
					}

					// Raise the progress event to let people know what we're doing
					if (raiseProgressEvents)
					{
						TestingEngine.Instance.OnSoapCall(new SoapCallEventArgs(count + 1, DiskStore.Instance.SoapRetryCount));
					}

					// Then perform the Soap call
					System.Diagnostics.Trace.WriteLine("Performing the soap call: " + theSoapCall.Method.Name);
					// DynamicInvoke wraps any exception from the SOAP method in a
					// TargetInvocationException, so service and network failures come to the first
					// catch and are retried.
					object result = theSoapCall.DynamicInvoke(args);
					System.Diagnostics.Trace.WriteLine("Call completed successfully");


					if (raiseProgressEvents)
					{
						TestingEngine.Instance.OnSoapCallCompleted(new SoapCallCompletedEventArgs(true));
					}

					return result;
				}
				catch (TargetInvocationException)
				{
					System.Diagnostics.Trace.WriteLine("Call failed: TargetInvocationException");
					// If this is a TargetInvocationException, and it's not the last attempt, then delay
					// if it is the last attempt just throw it
					if (count < (DiskStore.Instance.SoapRetryCount - 1))
					{
						// After the wait the loop goes on to the next attempt. No completed event
						// is raised between attempts.
						WaitBeforeRetrying(raiseProgressEvents, DiskStore.Instance.SoapRetryWaitPeriodMSecs);
					}
					else
					{
						if (raiseProgressEvents)
						{
							TestingEngine.Instance.OnSoapCallCompleted(new SoapCallCompletedEventArgs(false));
						}
						throw;
					}

				}
				// Any other exception will be rethrown up
				catch (Exception)
				{
					// This catch handles errors thrown outside the invoke, such as in the progress
					// event handlers. These are not retried.
					if (raiseProgressEvents)
					{
						TestingEngine.Instance.OnSoapCallCompleted(new SoapCallCompletedEventArgs(false));
					}
					throw;
				}
			}
			// We should never reach here as every iteration up to now either:
			//   throws
			//   returns
			//   falls on to the next iteration of the loop
			throw new InvalidOperationException("The code should not have reached this point.");
		}

		/// <summary>
		/// This method will wait for the required time before returning.
		/// </summary>
		/// <param name="raiseProgressEvents">Raises a progress event when true</param>
		/// <param name="totalWaitPeriod">The period to wait for in miliseconds</param>
		private void WaitBeforeRetrying(bool raiseProgressEvents, int totalWaitPeriod)
		{
			// Start the timer and loop until the period has expired
			int millisecondsRemaining = totalWaitPeriod;
			Trace.WriteLine("Pausing before reattempt for " + totalWaitPeriod + "mSecs");
			// Waits of a second or more are split into 1 s sleeps, with an event before each. For
			// example, 2500 ms raises events at 2500, 1500 and 500 ms remaining.
			if (totalWaitPeriod >= 1000)
			{
				while (millisecondsRemaining > 0)
				{
					if (raiseProgressEvents)
					{
						TestingEngine.Instance.OnSoapCallFailed(new SoapCallFailedEventArgs(millisecondsRemaining, totalWaitPeriod));
					}

					if (millisecondsRemaining > 1000)
					{
						Thread.Sleep(1000);
						millisecondsRemaining -= 1000;
					}
					else
					{
						Thread.Sleep(millisecondsRemaining);
						millisecondsRemaining = 0;
					}
				}
			}
			else
			{
				Thread.Sleep(millisecondsRemaining);
			}
		}

		/// <summary>
		/// Not volatile and not locked. It is set from another thread and read between attempts,
		/// never during one.
		/// </summary>
		private static bool testCancelled=false;
		public static void CancelSoapCalls()
		{
			testCancelled = true;
		}
	}

	internal delegate void UploadDownloadLatencyCompleted();

}
